using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using LibraryShared.ViewModels.Popups;
using Prism.Navigation;

namespace LibraryOrder.Concret.ViewModels.Popups.PlaceOrder
{
    /// <summary>
    /// Lista emergente genérica: muestra los elementos de "Source" por su propiedad Name y
    /// devuelve el elegido en "ItemSelected", junto con la "Key" que recibió, para que la página
    /// anterior sepa a qué selección corresponde.
    /// </summary>
    public class CustomSelectPopUpPageViewModel : SelectPopupPageViewModelBase
    {
        #region Attributes
        private const string _defaultTitle = "SELECCIONA UNA OPCIÓN";

        private string _key;
        private string _title = _defaultTitle;
        private ICollection<SelectItemViewModel> _items;
        #endregion

        #region Properties
        /// <summary>
        /// Título de la lista.
        /// </summary>
        public string Title
        {
            get => _title;
            set
            {
                if (string.Equals(_title, value, StringComparison.Ordinal)) return;
                _title = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Elementos que se pueden elegir.
        /// </summary>
        public ICollection<SelectItemViewModel> Items
        {
            get => _items;
            set
            {
                if (Equals(_items, value)) return;
                _items = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(IsEmpty));
            }
        }

        /// <summary>
        /// Indica que no llegó ningún elemento.
        /// </summary>
        public bool IsEmpty => Items == null || Items.Count == 0;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor de tipo CustomSelectPopUpPageViewModel.
        /// <param name="navigationService">Servicio de navegación.</param>
        /// </summary>
        public CustomSelectPopUpPageViewModel(INavigationService navigationService) : base(navigationService)
        {
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Lee "Source" (la lista), "Key" (se devuelve tal cual con el elemento elegido) y, si
        /// viene, "Title" (el título de la lista).
        /// </summary>
        public override void Initialize(INavigationParameters parameters)
        {
            base.Initialize(parameters);

            _key = parameters.GetValue<string>("Key");

            var title = parameters.GetValue<string>("Title");
            if (!string.IsNullOrEmpty(title))
                Title = title;

            var source = parameters.GetValue<IEnumerable>("Source")?.Cast<object>() ?? Enumerable.Empty<object>();
            Items = new ObservableCollection<SelectItemViewModel>(source.Select(item => new SelectItemViewModel(GetName(item),
                () => GoBackWith(new NavigationParameters { { "Key", _key }, { "ItemSelected", item } }))));
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// El texto de la propiedad Name del elemento (por ejemplo, PurchaseOrderResponseModel.Name);
        /// si no la tiene o viene vacía, el texto del objeto.
        /// </summary>
        private static string GetName(object item)
        {
            var name = item?.GetType().GetProperty("Name", BindingFlags.Public | BindingFlags.Instance)?.GetValue(item) as string;
            return string.IsNullOrWhiteSpace(name) ? item?.ToString() : name.Trim();
        }
        #endregion
    }
}

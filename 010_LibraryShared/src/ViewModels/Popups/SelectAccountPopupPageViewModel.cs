using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Domain.Base.Models.PortalLogin;
using Domain.Concreto.Models;
using Domain.Concreto.Models.Order;
using Domain.Concreto.Models.Product;
using Prism.Commands;
using Prism.Navigation;

namespace LibraryShared.ViewModels.Popups
{
    /// <summary>
    /// Lista emergente para elegir un elemento: un cliente (NIT), un proyecto, un uso del producto
    /// o un método de descargue. Devuelve el elemento elegido a la página anterior.
    /// </summary>
    public class SelectAccountPopupPageViewModel : ViewModelBase
    {
        #region Fields

        private const string DefaultReturnParameter = "SelectedAccount";

        private const string DefaultTitle = "SELECCIONA TU PROYECTO";

        private string _returnParameter = DefaultReturnParameter;

        private string _projectTitle;

        private ICollection<SelectAccountItemViewModel> _items;

        #endregion

        #region Properties

        /// <summary>
        /// Título de la lista.
        /// </summary>
        public string ProjectTitle
        {
            get => _projectTitle;
            set
            {
                if (string.Equals(_projectTitle, value, StringComparison.Ordinal)) return;
                _projectTitle = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Elementos que se pueden elegir.
        /// </summary>
        public ICollection<SelectAccountItemViewModel> Items
        {
            get => _items;
            set
            {
                if (Equals(_items, value)) return;
                _items = value;
                OnPropertyChanged();
            }
        }

        public DelegateCommand CloseCommand { get; }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor de tipo SelectAccountPopupPageViewModel.
        /// <param name="navigationService">Servicio de navegación.</param>
        /// </summary>
        public SelectAccountPopupPageViewModel(INavigationService navigationService) : base(navigationService)
        {
            CloseCommand = new DelegateCommand(CloseCommandExecute);
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Lee "AccountList" (los elementos), "ProjectTitle" (el título) y, si viene,
        /// "CustomReturnParameter" (la clave con que se devuelve el elemento; por defecto
        /// "SelectedAccount").
        /// </summary>
        public override void Initialize(INavigationParameters parameters)
        {
            base.Initialize(parameters);

            ProjectTitle = parameters.GetValue<string>("ProjectTitle") ?? DefaultTitle;

            var returnParameter = parameters.GetValue<string>("CustomReturnParameter");
            if (!string.IsNullOrEmpty(returnParameter))
                _returnParameter = returnParameter;

            var list = parameters.GetValue<IEnumerable>("AccountList")?.Cast<object>() ?? Enumerable.Empty<object>();
            Items = new ObservableCollection<SelectAccountItemViewModel>(list.Select(item => new SelectAccountItemViewModel(item, SelectItem)));
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Vuelve a la página anterior con el elemento elegido bajo la clave de retorno. IsBusy evita
        /// que un segundo toque vuelva atrás dos veces.
        /// </summary>
        private async void SelectItem(object item)
        {
            if (IsBusy) return;
            IsBusy = true;
            await NavigationService.GoBackAsync(new NavigationParameters { { _returnParameter, item } });
            IsBusy = false;
        }

        /// <summary>
        /// Cierra la lista sin elegir nada.
        /// </summary>
        private async void CloseCommandExecute()
        {
            if (IsBusy) return;
            IsBusy = true;
            await NavigationService.GoBackAsync();
            IsBusy = false;
        }

        #endregion
    }

    /// <summary>
    /// Elemento de la lista emergente: el objeto recibido y el nombre con que se muestra.
    /// </summary>
    public class SelectAccountItemViewModel
    {
        #region Constructor

        public SelectAccountItemViewModel(object item, Action<object> select)
        {
            Item = item;
            Name = GetName(item);
            SelectCommand = new DelegateCommand(() => select(item));
        }

        #endregion

        #region Properties

        public object Item { get; }

        public string Name { get; }

        public DelegateCommand SelectCommand { get; }

        #endregion

        #region Private Methods

        /// <summary>
        /// El nombre que trae cada tipo: la empresa (CompanyName), el proyecto (WorkName), el uso del
        /// producto o el método de descargue (Description). Si viene vacío, o el tipo es otro, se
        /// muestra el texto del objeto.
        /// </summary>
        private static string GetName(object item)
        {
            string name;
            switch (item)
            {
                case MultinitCompaniesModel company:
                    name = company.CompanyName;
                    break;
                case AccountModel account:
                    name = account.WorkName;
                    break;
                case TypeUseResponseModel productUse:
                    name = productUse.Description;
                    break;
                case PourMethodModel pourMethod:
                    name = pourMethod.Description;
                    break;
                default:
                    name = null;
                    break;
            }

            return string.IsNullOrWhiteSpace(name) ? item?.ToString() : name.Trim();
        }

        #endregion
    }
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Domain.Base.Models.PortalLogin;
using Domain.Concreto.Models;
using Domain.Concreto.Models.Order;
using Domain.Concreto.Models.Product;
using Prism.Navigation;

namespace LibraryShared.ViewModels.Popups
{
    /// <summary>
    /// Lista emergente para elegir un elemento: un cliente (NIT), un proyecto, un uso del producto
    /// o un método de descargue. Devuelve el elemento elegido a la página anterior.
    /// </summary>
    public class SelectAccountPopupPageViewModel : SelectPopupPageViewModelBase
    {
        #region Fields

        private const string DefaultReturnParameter = "SelectedAccount";

        private const string DefaultTitle = "SELECCIONA TU PROYECTO";

        private string _returnParameter = DefaultReturnParameter;

        private string _projectTitle;

        private ICollection<SelectItemViewModel> _items;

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
        public ICollection<SelectItemViewModel> Items
        {
            get => _items;
            set
            {
                if (Equals(_items, value)) return;
                _items = value;
                OnPropertyChanged();
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor de tipo SelectAccountPopupPageViewModel.
        /// <param name="navigationService">Servicio de navegación.</param>
        /// </summary>
        public SelectAccountPopupPageViewModel(INavigationService navigationService) : base(navigationService)
        {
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
            Items = new ObservableCollection<SelectItemViewModel>(list.Select(item => new SelectItemViewModel(GetName(item),
                () => GoBackWith(new NavigationParameters { { _returnParameter, item } }))));
        }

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

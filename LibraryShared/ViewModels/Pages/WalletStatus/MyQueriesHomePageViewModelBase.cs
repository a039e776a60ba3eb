using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LibraryShared.Classes.Helpers;
using LibraryShared.Views.Pages.MyQueries.WalletStatus;
using Prism.Commands;
using Prism.Navigation;
using Xamarin.Forms;

namespace LibraryShared.ViewModels.Pages.WalletStatus
{
    /// <summary>
    /// Inicio de las consultas: el selector del proyecto (la lista la da cada módulo) y la vista
    /// del estado de cartera, que se muestra cuando hay un proyecto elegido.
    /// </summary>
    public abstract class MyQueriesHomePageViewModelBase : ViewModelBase
    {
        #region Fields

        private const string EmptyProjectText = "Selecciona tu proyecto";

        private string _projectTitle;

        private object _selectedAccount;

        private View _currentView;

        #endregion

        #region Properties

        /// <summary>
        /// Ícono del selector del proyecto (imagen de LibraryShared.Resources.Images).
        /// </summary>
        public abstract string SelectProjectIcon { get; }

        /// <summary>
        /// Título del selector y de la lista de proyectos.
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
        /// Proyecto elegido en la lista; null mientras no se elige ninguno.
        /// </summary>
        public object SelectedAccount
        {
            get => _selectedAccount;
            set
            {
                if (Equals(_selectedAccount, value)) return;
                _selectedAccount = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(ProjectName));
                OnPropertyChanged(nameof(HasSelectedAccount));
            }
        }

        /// <summary>
        /// Nombre del proyecto elegido, o la invitación a elegirlo.
        /// </summary>
        public string ProjectName
        {
            get
            {
                var name = _selectedAccount?.ToString();
                return string.IsNullOrWhiteSpace(name) ? EmptyProjectText : name;
            }
        }

        public bool HasSelectedAccount => _selectedAccount != null;

        /// <summary>
        /// Vista del estado de cartera; el módulo le asigna su view model.
        /// </summary>
        public View WalletStatusHome { get; }

        /// <summary>
        /// Vista que se muestra bajo el selector del proyecto.
        /// </summary>
        public View CurrentView
        {
            get => _currentView;
            set
            {
                if (Equals(_currentView, value)) return;
                _currentView = value;
                OnPropertyChanged();
            }
        }

        public DelegateCommand SelectProjectCommand { get; }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor de tipo MyQueriesHomePageViewModelBase.
        /// <param name="navigationService">Servicio de navegación.</param>
        /// </summary>
        protected MyQueriesHomePageViewModelBase(INavigationService navigationService) : base(navigationService)
        {
            WalletStatusHome = new WalletStatusHomeView();
            CurrentView = WalletStatusHome;
            SelectProjectCommand = new DelegateCommand(SelectProjectCommandExecute);
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Al volver de la lista de proyectos con "SelectedAccount", lo toma como proyecto elegido.
        /// </summary>
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            if (parameters.ContainsKey("SelectedAccount"))
            {
                var account = parameters.GetValue<object>("SelectedAccount");
                if (account == null) return;
                SelectedAccount = account;
                SetAccountSelected(account);
            }
        }

        #endregion

        #region Abstract Methods

        /// <summary>
        /// Proyectos que se ofrecen en la lista.
        /// </summary>
        public abstract Task<List<object>> GetProyects();

        /// <summary>
        /// Entrega el proyecto elegido a la vista actual.
        /// </summary>
        public abstract void SetAccountSelected(object account);

        #endregion

        #region Private Methods

        /// <summary>
        /// Abre la lista de proyectos; IsBusy evita abrirla dos veces.
        /// </summary>
        private async void SelectProjectCommandExecute()
        {
            if (IsBusy) return;
            IsBusy = true;
            try
            {
                var projects = await GetProyects();
                var parameters = new NavigationParameters
                {
                    { "AccountList", projects },
                    { "ProjectTitle", ProjectTitle }
                };
                await NavigationService.NavigateAsync("SelectAccountPopupPage", parameters, useModalNavigation: true, animated: true);
            }
            catch (Exception e)
            {
                await ExceptionHelper.Handle(e, this);
            }
            finally
            {
                IsBusy = false;
            }
        }

        #endregion
    }
}

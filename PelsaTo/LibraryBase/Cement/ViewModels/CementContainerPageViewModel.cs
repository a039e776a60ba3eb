using LibraryShared.ViewModels;
using Prism.Commands;
using Prism.Navigation;

namespace LibraryBase.Cement.ViewModels
{
    /// <summary>
    /// Inicio del módulo de cemento: vuelve al inicio de la aplicación.
    /// </summary>
    public class CementContainerPageViewModel : ViewModelBase
    {
        #region Commands

        public DelegateCommand GoHomeCommand { get; }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor de tipo CementContainerPageViewModel.
        /// <param name="navigationService">Servicio de navegación.</param>
        /// </summary>
        public CementContainerPageViewModel(INavigationService navigationService) : base(navigationService)
        {
            GoHomeCommand = new DelegateCommand(GoHomeCommandExecute);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// La ruta absoluta reemplaza toda la pila por el inicio.
        /// </summary>
        private async void GoHomeCommandExecute()
        {
            await NavigationService.NavigateAsync("/TordeRaMainPage/NavigationPage/TordeRaHomePage");
        }

        #endregion
    }
}

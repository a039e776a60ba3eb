using Prism.Commands;
using Prism.Navigation;

namespace LibraryShared.ViewModels.Partials
{
    /// <summary>
    /// View model de la barra de título de las páginas del pedido (NavTitleShared): el módulo
    /// (Concreto) y el regreso al inicio.
    /// </summary>
    public class NavTitleSharedViewModel : ViewModelBase
    {
        #region Properties

        /// <summary>
        /// Vuelve al inicio de la aplicación.
        /// </summary>
        public DelegateCommand GoHomeCommand { get; }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor de tipo NavTitleSharedViewModel.
        /// <param name="navigationService">Servicio de navegación de la página que lo contiene.</param>
        /// </summary>
        public NavTitleSharedViewModel(INavigationService navigationService) : base(navigationService)
        {
            GoHomeCommand = new DelegateCommand(GoHomeCommandExecuteAsync);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// La ruta absoluta reemplaza toda la pila por el menú, la navegación y el inicio.
        /// </summary>
        private async void GoHomeCommandExecuteAsync()
        {
            await NavigationService.NavigateAsync("/TordeRaMainPage/NavigationPage/TordeRaHomePage");
        }

        #endregion
    }
}

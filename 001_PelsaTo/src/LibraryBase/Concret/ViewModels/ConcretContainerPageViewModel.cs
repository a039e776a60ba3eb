using LibraryShared.Concret.ViewModels.Partials;
using LibraryShared.ViewModels;
using Prism.Navigation;

namespace LibraryBase.Concret.ViewModels
{
    /// <summary>
    /// Inicio del módulo de concreto: da su view model a la barra de título.
    /// </summary>
    public class ConcretContainerPageViewModel : ViewModelBase
    {
        #region Properties

        /// <summary>
        /// View model de la barra de título (NavTitleConcrete), con el servicio de navegación de esta
        /// página.
        /// </summary>
        public NavTitleConcreteViewModel NavTitleContext { get; }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor de tipo ConcretContainerPageViewModel.
        /// <param name="navigationService">Servicio de navegación.</param>
        /// </summary>
        public ConcretContainerPageViewModel(INavigationService navigationService) : base(navigationService)
        {
            NavTitleContext = new NavTitleConcreteViewModel(navigationService);
        }

        #endregion
    }
}

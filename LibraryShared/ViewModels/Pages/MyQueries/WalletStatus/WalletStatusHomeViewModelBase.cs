using Prism.Commands;
using Prism.Navigation;

namespace LibraryShared.ViewModels.Pages.MyQueries.WalletStatus
{
    /// <summary>
    /// Entradas del estado de cartera para el proyecto elegido: detalle de cartera, anticipos y
    /// exportar el estado de cuenta. Cada módulo decide a qué página lleva cada una.
    /// </summary>
    public abstract class WalletStatusHomeViewModelBase : ViewModelBase
    {
        #region Properties

        /// <summary>
        /// Proyecto elegido que se entrega a cada página.
        /// </summary>
        public abstract object SelectedAccount { get; }

        public DelegateCommand RedirectToWalletCommand { get; }

        public DelegateCommand RedirectToAdvanceCommand { get; }

        public DelegateCommand RedirectToExportCommand { get; }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor de tipo WalletStatusHomeViewModelBase.
        /// <param name="navigationService">Servicio de navegación.</param>
        /// </summary>
        protected WalletStatusHomeViewModelBase(INavigationService navigationService) : base(navigationService)
        {
            RedirectToWalletCommand = new DelegateCommand(RedirectToWallet);
            RedirectToAdvanceCommand = new DelegateCommand(RedirectToAdvance);
            RedirectToExportCommand = new DelegateCommand(RedirectToExport);
        }

        #endregion

        #region Abstract Methods

        /// <summary>
        /// Lleva al detalle de cartera del proyecto elegido.
        /// </summary>
        public abstract void RedirectToWallet();

        /// <summary>
        /// Lleva a los anticipos del proyecto elegido.
        /// </summary>
        public abstract void RedirectToAdvance();

        /// <summary>
        /// Lleva a la exportación del estado de cuenta.
        /// </summary>
        public abstract void RedirectToExport();

        #endregion
    }
}

using System;
using System.Threading.Tasks;
using LibraryShared.Classes.Helpers;
using LibraryShared.ViewModels.Domain.WalletStatus;
using Prism.Navigation;

namespace LibraryShared.ViewModels.Pages.MyQueries.WalletStatus
{
    /// <summary>
    /// Detalle de cartera del proyecto recibido: la cartera por edades, lo pendiente por facturar,
    /// los totales y, salvo para clientes masivos, el cupo. Cada módulo consulta el detalle.
    /// </summary>
    public abstract class WalletDetailPageViewModelBase : WalletPageViewModelBase
    {
        #region Fields

        private const string NoProjectMessage = "Selecciona un proyecto para consultar su cartera.";

        private const string NoDetailMessage = "No hay información de cartera para este proyecto.";

        private WalletDetailViewModel _walletDetail;

        #endregion

        #region Properties

        /// <summary>
        /// Los clientes masivos no ven el cupo ni el crédito disponible.
        /// </summary>
        public abstract bool IsMasiveClient { get; }

        /// <summary>
        /// Detalle de cartera consultado; null mientras no hay.
        /// </summary>
        public WalletDetailViewModel WalletDetail
        {
            get => _walletDetail;
            set
            {
                if (Equals(_walletDetail, value)) return;
                _walletDetail = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(HasWalletDetail));
            }
        }

        public bool HasWalletDetail => _walletDetail != null;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor de tipo WalletDetailPageViewModelBase.
        /// <param name="navigationService">Servicio de navegación.</param>
        /// </summary>
        protected WalletDetailPageViewModelBase(INavigationService navigationService) : base(navigationService)
        {
        }

        #endregion

        #region Overrides

        /// <summary>
        /// El módulo toma el proyecto de los parámetros; la primera vez se consulta su detalle.
        /// </summary>
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            ImplementOnNavigatedTo(parameters);
            if (WalletDetail == null)
            {
                LoadWalletDetail();
            }
        }

        #endregion

        #region Abstract Methods

        /// <summary>
        /// Toma el proyecto de los parámetros de navegación.
        /// </summary>
        public abstract void ImplementOnNavigatedTo(INavigationParameters parameters);

        /// <summary>
        /// Consulta el detalle de cartera del proyecto.
        /// </summary>
        public abstract Task<WalletDetailViewModel> GetWalletDetail();

        #endregion

        #region Private Methods

        private async void LoadWalletDetail()
        {
            if (AccountSelected == null)
            {
                Message = NoProjectMessage;
                return;
            }

            try
            {
                using (LoadingComponent.Show())
                {
                    WalletDetail = await GetWalletDetail();
                    Message = WalletDetail == null ? NoDetailMessage : null;
                }
            }
            catch (Exception e)
            {
                await ExceptionHelper.Handle(e, this);
            }
        }

        #endregion
    }
}

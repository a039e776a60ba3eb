using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LibraryShared.Classes.Helpers;
using LibraryShared.ViewModels.Domain.WalletStatus;
using Prism.Navigation;

namespace LibraryShared.ViewModels.Pages.MyQueries.WalletStatus
{
    /// <summary>
    /// Anticipos del proyecto recibido: fecha, documento, valor y saldo de cada uno. Cada módulo
    /// consulta la lista.
    /// </summary>
    public abstract class WalletAdvancePageViewModelBase : WalletPageViewModelBase
    {
        #region Fields

        private const string NoProjectMessage = "Selecciona un proyecto para consultar sus anticipos.";

        private const string NoAdvancesMessage = "No hay anticipos para este proyecto.";

        private List<WalletAdvanceViewModel> _advances;

        #endregion

        #region Properties

        /// <summary>
        /// Anticipos consultados.
        /// </summary>
        public List<WalletAdvanceViewModel> Advances
        {
            get => _advances;
            set
            {
                if (Equals(_advances, value)) return;
                _advances = value;
                OnPropertyChanged();
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor de tipo WalletAdvancePageViewModelBase.
        /// <param name="navigationService">Servicio de navegación.</param>
        /// </summary>
        protected WalletAdvancePageViewModelBase(INavigationService navigationService) : base(navigationService)
        {
        }

        #endregion

        #region Overrides

        /// <summary>
        /// El módulo toma el proyecto de los parámetros y se consultan sus anticipos.
        /// </summary>
        public override void Initialize(INavigationParameters parameters)
        {
            base.Initialize(parameters);
            GetAccountSelected(parameters);
            LoadAdvances();
        }

        #endregion

        #region Abstract Methods

        /// <summary>
        /// Toma el proyecto de los parámetros de navegación.
        /// </summary>
        protected abstract void GetAccountSelected(INavigationParameters parameters);

        /// <summary>
        /// Consulta los anticipos del proyecto.
        /// </summary>
        protected abstract Task<List<WalletAdvanceViewModel>> GetAdvancesList();

        #endregion

        #region Private Methods

        private async void LoadAdvances()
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
                    Advances = await GetAdvancesList() ?? new List<WalletAdvanceViewModel>();
                    Message = Advances.Count == 0 ? NoAdvancesMessage : null;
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

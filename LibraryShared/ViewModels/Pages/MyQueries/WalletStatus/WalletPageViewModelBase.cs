using System;
using Prism.Navigation;

namespace LibraryShared.ViewModels.Pages.MyQueries.WalletStatus
{
    /// <summary>
    /// Base de las páginas del estado de cartera: el proyecto consultado y el aviso de la página.
    /// </summary>
    public abstract class WalletPageViewModelBase : ViewModelBase
    {
        #region Fields

        private object _accountSelected;

        private string _message;

        #endregion

        #region Properties

        /// <summary>
        /// Proyecto consultado.
        /// </summary>
        public object AccountSelected
        {
            get => _accountSelected;
            set
            {
                if (Equals(_accountSelected, value)) return;
                _accountSelected = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(ProjectName));
            }
        }

        /// <summary>
        /// Nombre del proyecto consultado.
        /// </summary>
        public string ProjectName => _accountSelected?.ToString();

        /// <summary>
        /// Aviso de la página: sin proyecto, sin datos o el resultado de la última acción.
        /// </summary>
        public string Message
        {
            get => _message;
            set
            {
                if (string.Equals(_message, value, StringComparison.Ordinal)) return;
                _message = value;
                OnPropertyChanged();
            }
        }

        #endregion

        #region Constructor

        protected WalletPageViewModelBase(INavigationService navigationService) : base(navigationService)
        {
        }

        #endregion
    }
}

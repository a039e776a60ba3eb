using System;
using LibraryShared.ViewModels;
using Prism.Navigation;

namespace PelsaTo.ViewModels.Pages
{
    /// <summary>
    /// Página web abierta desde un enlace de la aplicación (estado de un pago).
    /// </summary>
    public class WebSitePageViewModel : ViewModelBase
    {
        #region Property Changed

        private string _webSiteSource;
        public string WebSiteSource
        {
            get => _webSiteSource;
            set
            {
                if (string.Equals(_webSiteSource, value, StringComparison.Ordinal)) return;
                _webSiteSource = value;
                OnPropertyChanged();
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor de tipo WebSitePageViewModel.
        /// <param name="navigationService">Servicio de navegación.</param>
        /// </summary>
        public WebSitePageViewModel(INavigationService navigationService) : base(navigationService)
        {
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Lee "url", la dirección que muestra la página.
        /// </summary>
        public override void Initialize(INavigationParameters parameters)
        {
            base.Initialize(parameters);
            WebSiteSource = parameters.GetValue<string>("url");
        }

        #endregion
    }
}

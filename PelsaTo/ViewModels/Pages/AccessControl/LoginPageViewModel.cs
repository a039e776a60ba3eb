/*
 * Runs the login screen, where sign-in happens in a web view whose address and cookies this view
 * model exposes. On every navigation to the page it first asks the util service whether the
 * installed version may continue. It then either sends a first-time user to HelpViewPage or loads
 * the login site. SaveToken receives the token and a callback that reloads the web view. A
 * non-empty token is used to fetch user info, save the contingency status and move to the TordeRa
 * home page. A failure at any of these steps logs the user out and reloads the login view.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Domain.Base.Services;
using Domain.Base.Services.Contingency;
using LibraryShared.Classes.Dependencies;
using LibraryShared.Classes.Helpers;
using LibraryShared.ViewModels;
using Prism.Navigation;
using Xamarin.Essentials;
using Xamarin.Forms;
using AppCenterLogMessage = Common.Shared.Classes.Resources.AppCenterLogMessage;
using TypeEvent = Common.Shared.Classes.Helpers.TypeEvent;
using AppCenterAnalyticsHelper = Common.Shared.Classes.Helpers.AppCenterAnalyticsHelper;
using Domain.Base.Services.PortalLogin;
using Common.Base.Dependencies.Preferences;
using Constants.Base;

namespace PelsaTo.ViewModels.Pages.AccessControl
{
    /// <summary>
    /// Página para tokens
    /// </summary>
    public class LoginPageViewModel : ViewModelBase
    {
        private readonly IFirebaseDependency _firebase;

        private readonly IUtilService _utilService;

        private readonly IUserPortalLoginService _userPortalLoginService;

        private readonly IContingencyService _contingencyService;

        private readonly IUserPreferencesDependency _userPreferences;

        #region Property Changed

        private string _webSiteSource;
        public string WebSiteSource
        {
            get => _webSiteSource;
            set
            {
                if (String.Equals(_webSiteSource, value, StringComparison.Ordinal)) return;
                _webSiteSource = value;
                OnPropertyChanged(nameof(this.WebSiteSource));
            }
        }

        /// <summary>
        /// Cookies for the login web view, typed as object; SaveToken sets them to null after a
        /// failed login, before reloading the view.
        /// </summary>
        private object _cookiesWb;
        public object CookiesWb
        {
            get => _cookiesWb;
            set
            {
                if (Equals(_cookiesWb, value)) return;
                _cookiesWb = value;
                OnPropertyChanged(nameof(CookiesWb));
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor de tipo LoginPageViewModel que inicializa los componentes.
        /// <param name="userPortalLoginService">Instancia de servicio de inicio de sesión en servicio de usuario.</param>
        /// <param name="contingencyService">Instancia de servicio de contingencia.</param>
        /// <param name="utilService">Instancia de servicio de util.</param>
        /// <param name="firebase">Instancia de servicio firebase.</param>
        /// <param name="userPreferences">Instancia dependencia de preferencias del ususario.</param>
        /// <param name="navigationService">Servicio de navegación.</param>
        /// </summary>
        public LoginPageViewModel(
            IUserPortalLoginService userPortalLoginService,
            IContingencyService contingencyService,
            IUtilService utilService,
            IFirebaseDependency firebase,
            IUserPreferencesDependency userPreferences,
            INavigationService navigationService) : base(navigationService)
        {
            _firebase = firebase;
            _utilService = utilService;
            _userPortalLoginService = userPortalLoginService;
            _contingencyService = contingencyService;
            _userPreferences = userPreferences;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Método se ejecuta cada vez que se navega a LoginPage.
        /// </summary>
        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            // The version check runs first; while the service rejects the installed version, the
            // user stays in the update prompt before anything else happens.
            await ValidateUpdate();

            // Until HelpViewPage has appeared once and stored IS_NOT_FIRST_LAUNCH, the user is
            // sent there and the login site is not loaded on this pass.
            if (!_userPreferences.GetStoredBoolValue(GlobalConfig.IS_NOT_FIRST_LAUNCH))
            {
                await NavigationService.NavigateAsync("HelpViewPage", null, true, true);
                return;
            }
            // Setting the source loads the login site; the setter ignores an identical value, so
            // returning to the page raises no change.
            WebSiteSource = "https://cologin.portal.example/";
        }

        /// <summary>
        /// Verifica el token estándar oAuth 2.0
        /// </summary>
        /// <param name="token">Token para ser evaluado.</param>
        /// <param name="ReloadLoginView">Acción para recargar el WebView de Token.</param>
        public async Task SaveToken(string token, Action ReloadLoginView)
        {
            // The token is stored even when null or empty, replacing any earlier one; only a
            // non-empty token goes on to the steps below.
            _userPreferences.StoreStringValue(GlobalConfig.TOKEN, token);
            if (!string.IsNullOrEmpty(token))
            {
                try
                {
                    // Disposing the loading handle at the end of the block hides the indicator,
                    // also when an exception leaves the block.
                    using (LoadingComponent.Show())
                    {
                        var userData = await _userPortalLoginService.GetUserInfo(token);
                        // Each successful login stores a fresh GUID under dataStrategyId.
                        _userPreferences.StoreStringValue(GlobalConfig.dataStrategyId, Guid.NewGuid().ToString());
                        await _contingencyService.SaveContingencyStatusDetail();

                        //Capturar evento de inicio de sesion
                        AppCenterAnalyticsHelper.RegisterEvent(TypeEvent.Login, string.Format(AppCenterLogMessage.LoginEvent, userData.Email));
                        this._firebase.SendEvent("Login", "Ingreso exitoso a la aplicación");
                        // An absolute path starting with / resets the navigation stack to the main
                        // page, its navigation page and the home page.
                        await base.NavigationService.NavigateAsync("/TordeRaMainPage/NavigationPage/TordeRaHomePage");
                        // TokenVerified is set only after navigation has completed; if any earlier
                        // step throws, it is not set.
                        _userPreferences.StoreBoolValue(GlobalConfig.TokenVerified, true);
                    }
                }
                catch (Exception e)
                {
                    // Failure path: the sync flag is reset, the session is logged out, the error
                    // is shown, the cookies are dropped and the web view is reloaded through the
                    // callback, which may be null.
                    _userPreferences.StoreBoolValue(GlobalConfig.Sync_Account_Started, false);
                    _userPortalLoginService.LogOut();
                    await ExceptionHelper.Handle(e, this);
                    CookiesWb = null;
                    ReloadLoginView?.Invoke();

                }
            }
        }

        /// <summary>
        /// Valida las versiones del dispositivo y de la aplicacion
        /// </summary>
        private async Task ValidateUpdate()
        {
            try
            {
                var localVersion = VersionTracking.CurrentVersion;
                // Defaults to iOS and its store page; only on Android are both the store address
                // and the platform sent to the service switched.
                var currentDevice = Common.Base.Enum.Util.OSEnum.iOS;
                var storeUrl = "https://itunes.apple.com/co/app/app-servicio-al-cliente/idAPP_STORE_ID?mt=8";
                if (Device.RuntimePlatform == Device.Android)
                {
                    storeUrl = "https://play.google.com/store/apps/details?id=APP_PACKAGE_ID&hl=es_CO";
                    currentDevice = Common.Base.Enum.Util.OSEnum.Android;
                }
                // The service decides from the local version and the platform whether the user may
                // continue.
                var isValidContinue = await _utilService.CheckVersionAndValidateContinue(localVersion, currentDevice);
                if (!isValidContinue)
                {
                    //Si la versión es molesta, lo va a sacar a la tienda y a verificar de nuevo
                    await base.DialogsComponent.Alert("Hay una nueva versión disponible. Por favor, actualizar en el App Store.", "Aceptar");
                    await Browser.OpenAsync(storeUrl, BrowserLaunchMode.External);
                    // After the store has been opened the check runs again; it repeats until the
                    // service accepts the version or an exception ends it in the catch below.
                    await ValidateUpdate();
                }
            }
            catch (Exception e)
            {
                // Exceptions from the check or from opening the store go to ExceptionHelper and
                // are not rethrown here, so OnNavigatedTo goes on.
                ExceptionHelper.Handle(e, this);
            }
        }

        #endregion

    }
}

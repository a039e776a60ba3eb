/*
 * Drives the home screen where a signed-in user picks the concrete or cement section, switches the
 * active company NIT or opens the permissions list. Initialize loads the portal user and verifies
 * the login token, logging out on failure. It then caches application info, the NIT and the
 * Firebase user id, and finally checks the app version. Each section command goes to a
 * permission-request page when no enabled role exists for that section's application id, and to
 * the section otherwise. The chosen company is kept in user preferences, and a NIT change clears
 * update dates and publishes UpdateNitSelected.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Common.Base.Dependencies.Preferences;
using Common.Base.Enum;
using Common.Base.Enum.Util;
using Common.Shared.Classes.Helpers;
using Common.Shared.Classes.Resources;
using Constants.Base;
using PelsaTo.Classes.Helpers;
using Domain.Base.Models;
using Domain.Base.Models.PortalLogin;
using Domain.Base.Services;
using Domain.Base.Services.PortalLogin;
using Domain.Concreto.Services;
using LibraryBase.Cement.Views.Pages.Navigation;
using LibraryBase.Concret.Views.Pages.Navigation;
using LibraryShared.Classes.Dependencies;
using LibraryShared.Classes.Events;
using LibraryShared.Classes.Helpers;
using LibraryShared.ViewModels;
using Prism.Commands;
using Prism.Events;
using Prism.Navigation;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace PelsaTo.ViewModels.Pages.TordeRa
{
    public class TordeRaHomePageViewModel : ViewModelBase
    {
        string _accountSelected;
        public string AccountSelected {
            get => _accountSelected;
            set {
                // Ordinal equality skips the change notification when the same company name is
                // assigned again, for example when OnNavigatedTo sets the name already shown.
                if (string.Equals(_accountSelected, value, StringComparison.Ordinal))
                    return;
                _accountSelected = value;
                 OnPropertyChanged();
            }
        }
        public DelegateCommand GoCementCommand { get; }
        public DelegateCommand GoConcretCommand { get; }
        public DelegateCommand ChangeNitCommand { get; }
        public DelegateCommand GoPermissionsCommand { get; }
        UserModel _user;
        readonly IUtilService _utilService;
        readonly IApplicationService _applicationService;
        readonly IAccountService _concretAccountService;
        readonly IEventAggregator _eventAggregator;
        readonly IUpdateDatesService _updateDatesService;
        readonly IFirebaseDependency _firebaseDependency;
        readonly IUserPreferencesDependency _userPreferences;
        readonly IUserPortalLoginService _userPortalLogin;
        readonly ITordeRaDependency _tordeRa;

        public TordeRaHomePageViewModel(
            INavigationService navigationService,
            IApplicationService applicationService,
            IUserPreferencesDependency userPreferences,
            ITordeRaDependency tordeRa,
            IUtilService utilService,
            IEventAggregator eventAggregator,
            IUpdateDatesService updateDatesService,
            IFirebaseDependency firebaseDependency,
            IUserPortalLoginService userPortalLogin,
            IAccountService concretAccountService) : base(navigationService)
        {
            _utilService = utilService;
            _applicationService = applicationService;
            _eventAggregator = eventAggregator;
            _updateDatesService = updateDatesService;
            _firebaseDependency = firebaseDependency;
            _userPreferences = userPreferences;
            _userPortalLogin = userPortalLogin;
            _tordeRa = tordeRa;
            _concretAccountService = concretAccountService;

            // Removing before adding keeps one ShowAlertMessage subscription per service even if
            // this handler was attached before, so an alert is not shown twice.
            _applicationService.OnValidation -= ShowAlertMessage;
            _applicationService.OnValidation += ShowAlertMessage;
            _userPortalLogin.OnValidation -= ShowAlertMessage;
            _userPortalLogin.OnValidation += ShowAlertMessage;

            // The label starts with the company name that SetlectNit last stored in preferences.
            AccountSelected = _userPreferences.GetStoredStringValue(GlobalConfig.CURRENT_COMPANYNAME);
            GoCementCommand = new DelegateCommand(GoCementCommandExecute);
            GoConcretCommand = new DelegateCommand(GoConcretCommandExecute);
            ChangeNitCommand = new DelegateCommand(ChangeNitCommandExecute);
            GoPermissionsCommand = new DelegateCommand(GoPermissionsCommandExecute);

            // When the portal login service raises GotoMain, the session is ended through the
            // dependency's Logout.
            userPortalLogin.GotoMain += (sender, e) =>
            {
                _tordeRa.Logout();
            };
        }

        #region Overrides
        public override async void Initialize(INavigationParameters parameters)
        {
            try
            {
                // Task.Yield hands control back to the caller first, so the loading overlay and
                // service calls run after Initialize's synchronous part has returned.
                await Task.Yield();
                using (LoadingComponent.Show())
                {
                    _user = await _userPortalLogin.GetUserInfoAsync();
                    // A missing user or a failed token check stops here, and the version check is
                    // skipped; VerifyLoginToken has already logged out in the token case.
                    if (_user is null || !await VerifyLoginToken())
                        return;
                    await SaveUserInitialInfo();
                }
                
                // The version check runs after the loading scope is disposed, so its alert and
                // store link are not shown under the overlay.
                await ValidateUpdate();
            }
            catch (Exception e)
            {
                ExceptionHelper.Handle(e, this);
            }
        }
        public override void OnAppearing()
        {
            base.OnAppearing();
            // Calls ShowModals on both section container pages each time this page appears.
            ConcretContainerPage.ShowModals();
            CementContainerPage.ShowModals();
        }
        private async void GoPermissionsCommandExecute()
        {
            await NavigationService.NavigateAsync("PermissionsNitListPage");
        }
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            // When the navigation parameters carry a SelectedAccount, its name and NIT are applied
            // and the account service's selection is then reset to null.
            if (parameters.ContainsKey("SelectedAccount"))
            {
                var selectAccount = parameters.GetValue<MultinitCompaniesModel>("SelectedAccount");
                AccountSelected = selectAccount.CompanyName;
                SetlectNit(selectAccount);
                _concretAccountService.SetSelectedAccount(null);
            }
        }

        #endregion
        private async void ChangeNitCommandExecute()
        {
            var roles = _userPortalLogin.GetAllRoles();
            // Builds one entry per NIT: disabled roles and roles without a company name are
            // dropped, the rest are grouped by Nit, and each group takes its first role's company
            // name. For example, enabled roles with NITs A, A and B give two entries.
            var nitsList = roles.Where(x => x.Enable && (x.CompanyName != null))
                .GroupBy(x => x.Nit)
                .Select(g => new MultinitCompaniesModel
                {
                    Nit = g.Key,
                    CompanyName = g.First().CompanyName
                })
                .ToList();

            var parameters = new NavigationParameters
            {
                { "AccountList", nitsList },
                {"ProjectTitle", "SELECCIONA TU CLIENTE" }
            };
            // The picker opens modally, with the list under AccountList and the title under
            // ProjectTitle.
            await NavigationService.NavigateAsync("SelectAccountPopupPage", parameters, useModalNavigation: true, animated: true);
        }

        private async void GoConcretCommandExecute()
        {
            var role = _applicationService.GetEnableRoleByAndApplicationId("85777315-719A-4D46-B69F-D36385E39533");
            // A null role means no enabled role exists for this application id, so the permission
            // request page receives that same id.
            if (role == null)
            {
                var parametersPermissions = new NavigationParameters
                {
                    { "AppId", "85777315-719A-4D46-B69F-D36385E39533" }
                };
                await NavigationService.NavigateAsync("RequestPermissionPage", parametersPermissions);
            }
            else
            {
                // Stores 1 under IsCementOption for this section, while GoCementCommandExecute
                // stores 2. The path that starts with a slash makes Prism replace the navigation
                // stack.
                _userPreferences.StoreIntValue(GlobalConfig.IsCementOption, 1);
                AppCenterAnalyticsHelper.RegisterEvent(TypeEvent.Behavior, string.Format(AppCenterLogMessage.ApplicationSelectionEvent, "Concreto"));
                await NavigationService.NavigateAsync("/ConcretMainPage/NavigationPage/ConcretContainerPage", useModalNavigation: true, animated: true);
            }
        }
        private async void GoCementCommandExecute()
        {
            var role = _applicationService.GetEnableRoleByAndApplicationId("CA31FB0D-EB1A-4D69-B94D-C5971735F656");
            if (role == null)
            {
                var parametersPermissions = new NavigationParameters
                {
                    { "AppId", "CA31FB0D-EB1A-4D69-B94D-C5971735F656" }
                };
                await NavigationService.NavigateAsync("RequestPermissionPage", parametersPermissions);
            }
            else
            {
                _userPreferences.StoreIntValue(GlobalConfig.IsCementOption, 2);
                AppCenterAnalyticsHelper.RegisterEvent(TypeEvent.Behavior, string.Format(AppCenterLogMessage.ApplicationSelectionEvent, "Cemento"));
                // Same absolute route pattern as the concrete branch, but without the modal and
                // animation flags.
                await NavigationService.NavigateAsync("/CementMainPage/NavigationPage/CementContainerPage");
            }
        }

        /// <summary>
        /// Loads cement and then concrete application info, stores the user's NIT only when no NIT
        /// is stored yet so a NIT chosen earlier is kept, and then sets the Firebase user id.
        /// </summary>
        private async Task SaveUserInitialInfo()
        {
            await _applicationService.GetApplicationCementoInfoAsync();
            await _applicationService.GetApplicationConcretoInfoAsync();

            if (string.IsNullOrEmpty(_userPreferences.GetStoredStringValue(GlobalConfig.CURRENT_NIT)))
            {
                _userPreferences.StoreStringValue(GlobalConfig.CURRENT_NIT, _user?.Nit);
            }
            _firebaseDependency.SetUserId(_user?.UserId);
        }
        private void ShowAlertMessage(string message)
        {
            DialogsComponent.Alert(message);
        }

        /// <summary>
        /// Returns true only when the stored TokenVerified flag is set and the server check
        /// succeeds. A false result or any exception logs out and returns false, and only success
        /// starts the token sync.
        /// </summary>
        async Task<bool> VerifyLoginToken()
        {
            try
            {
                var tokenVerified = _userPreferences.GetStoredBoolValue(GlobalConfig.TokenVerified);
                if (!tokenVerified || !await _userPortalLogin.VerifyTokenUserMobile())
                {
                    _tordeRa.Logout();
                    return false;
                }
            }
            catch (Exception)
            {
                _tordeRa.Logout();
                return false;
            }
            ExecuteTokenValidator();
            return true;
        }

        public void ExecuteTokenValidator()
        {
            var syncAccountHelper = new SyncAccountHelper();
            // The started flag is stored before StartSyncToken is called.
            _userPreferences.StoreBoolValue(GlobalConfig.Sync_Account_Started, true);
            syncAccountHelper.StartSyncToken();
        }

        /// <summary>
        /// Inside the loading scope it clears stored order information, stores the new NIT and
        /// company name, and deletes the update dates of both sections, so cached state tied to the
        /// previous NIT is reset. Subscribers are notified after the overlay closes.
        /// </summary>
        void SetlectNit(MultinitCompaniesModel nitSelected)
        {
            using (LoadingComponent.Show())
            {
                _userPreferences.StoreStringValue(GlobalConfig.ORDER_INFORMATION, string.Empty);
                _userPreferences.StoreStringValue(GlobalConfig.CURRENT_NIT, nitSelected.Nit);
                _userPreferences.StoreStringValue(GlobalConfig.CURRENT_COMPANYNAME, nitSelected.CompanyName);
                _updateDatesService.DeleteForUpdateDate(UpdateDatesEnum.Cemento);
                _updateDatesService.DeleteForUpdateDate(UpdateDatesEnum.Concreto);
            }
            _eventAggregator.GetEvent<UpdateNitSelected>().Publish();
        }

        async Task ValidateUpdate()
        {
            var localVersion = VersionTracking.CurrentVersion;
            // Defaults to the iOS store link and OS value; Android replaces both.
            var currentDevice = OSEnum.iOS;
            var storeUrl = "https://itunes.apple.com/co/app/app-servicio-al-cliente/idYOUR_APP_STORE_ID?mt=8";
            if (Device.RuntimePlatform == Device.Android)
            {
                storeUrl = "https://play.google.com/store/apps/details?id=YOUR_PACKAGE_NAME&hl=es_CO";
                currentDevice = OSEnum.Android;
            }

            // When the service rejects this version, the user is alerted, the store page opens in
            // the external browser and the check runs again, so the method returns only once the
            // version is accepted.
            var isValidContinue = await _utilService.CheckVersionAndValidateContinue(localVersion, currentDevice);
            if (!isValidContinue)
            {
                await DialogsComponent.Alert("Hay una nueva versión disponible. Por favor, actualizar en el App Store.");
                await Browser.OpenAsync(storeUrl, BrowserLaunchMode.External);

                await ValidateUpdate();
            }
        }
    }
}

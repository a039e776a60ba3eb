/*
 * Bootstraps the Prism application on a Unity container and chooses where the app opens.
 * RegisterTypes loads the service and page registrations from several containers. OnInitialized
 * resolves the login and preferences services and resets some stored preferences. It then starts
 * on the home page if a user is stored, or on the login page if not. OnAppLinkRequestReceived
 * turns matching "mirelor" deep links into an https address and opens it in WebSitePage.
 */
using System;
using Common.Base.Dependencies.Preferences;
using Common.Shared.Classes.Helpers;
using Common.Shared.Classes.Resources;
using Constants.Base;
using Domain.Base.Services.PortalLogin;
using LibraryBase.Cement.Settings;
using LibraryBase.Concret.Settings;
using LibraryShared;
using Prism;
using Prism.Ioc;
using Prism.Unity;
using Unity;
using Xamarin.Essentials;
using Xamarin.Forms.Xaml;
using Prism.Common;
using Prism.Navigation;
using Xamarin.Forms;
using FFImageLoading.Svg.Forms;

namespace PelsaTo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : PrismApplication
    {
        /// <summary>
        /// Assigned from the container in OnInitialized, so it is null before that runs.
        /// </summary>
        private IUserPreferencesDependency _userPreferences;

        /// <summary>
        /// The first run
        /// </summary>
        public static bool FirstRun
        {
            // Returns true when the key has never been written, so it reads true until something
            // sets it to false.
            get => Preferences.Get("FirstRun", true);
            set => Preferences.Set("FirstRun", value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is deleted.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is deleted; otherwise, <c>false</c>.
        /// </value>
        public static bool IsDeleted { get; set; }


        /// <summary>
        /// Gets or sets the selected nit.
        /// </summary>
        /// <value>
        /// The selected nit.
        /// </value>
        public static Domain.Base.Models.PortalLogin.MultinitCompaniesModel SelectedNit { get; set; }

        /// <summary>
        /// Passes a null initializer, so no platform-specific registrations are added.
        /// </summary>
        public App() : this(null) { }


        public App(IPlatformInitializer initializer) : base(initializer)
        {
            // Registers FFImageLoading's SVG support so SvgImage can load SVG files.
            SvgImage.RegisterAssembly();
        }

        /// <summary>
        /// The leading "/" in both routes makes Prism navigate absolutely, replacing the whole
        /// navigation stack.
        /// </summary>
        protected override async void OnInitialized()
        {
            InitializeComponent();

            var userService = PrismApplicationBase.Current.Container.GetContainer().Resolve<IUserPortalLoginService>();
            _userPreferences = PrismApplicationBase.Current.Container.GetContainer().Resolve<IUserPreferencesDependency>();
            var user = userService.GetUser();

            // Runs on every launch, whether or not a user is stored.
            _userPreferences.StoreIntValue(GlobalConfig.IsCementOption, 0);

            if (user != null)
            {
                // Cleared on every launch for a stored user, before navigating to the main page.
                _userPreferences.StoreBoolValue(GlobalConfig.TokenVerified, false);
                AppCenterAnalyticsHelper.RegisterEvent(TypeEvent.Page, string.Format(AppCenterLogMessage.LoginEvent, user.Email));
                // Builds TordeRaMainPage with a NavigationPage that holds TordeRaHomePage.
                await NavigationService.NavigateAsync("/TordeRaMainPage/NavigationPage/TordeRaHomePage");
            }
            else
            {
                await NavigationService.NavigateAsync("/LoginPage");
            }

            // Runs only after the chosen navigation has completed.
            AppShared.OnInitializedAgosOne();
        }

        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            var container = containerRegistry.GetContainer();
            // The interception extension is added before any registrations are made.
            container.AddNewExtension<Unity.Interception.Interception>();

            //Dependency Injection
            Settings.AutoMapperConfig.AutoMapperConfig.CreateMapper();
            // In Unity, when two later calls register the same service, the later registration
            // replaces the earlier one, so the order of these calls matters.
            Settings.AutofacConfig.TordeRaDependency.Register(containerRegistry);
            Settings.AutofacConfig.PageTordeRaContainer.Register(containerRegistry);
            PagesCementContainer.Register(containerRegistry);
            DependenciesCementContainer.Register(containerRegistry);
            PagesConcretContainer.Register(containerRegistry);
            DependenciesConcretContainer.Register(containerRegistry);
            AppShared.RegisterTypesAgosOne(containerRegistry);
        }

        protected override void OnStart()
        {
            base.OnStart();
            AppShared.OnStartAgosOne();
        }

        protected override async void OnAppLinkRequestReceived(Uri uri)
        {
            base.OnAppLinkRequestReceived(uri);
            // Points the navigation service at the page now shown, so the relative navigation
            // below pushes from that page.
            if (NavigationService is IPageAware page) page.Page = PageUtilities.GetCurrentPage(MainPage);
            // Any other link is ignored after the base call.
            if (uri.Scheme.Equals("mirelor") &&
                uri.Host.Equals("portal.example") &&
                uri.AbsolutePath.Contains("payment-status-app"))
            {
                var parameters = new NavigationParameters();
                //hacemos el cambio del del header mirelor a https como estaba antes
                parameters.Add("url", new System.Text.RegularExpressions.Regex("mirelor").Replace(uri.ToString(), new Uri("https://portal.example/").Scheme, 1));
                // Relative navigation pushes WebSitePage onto the current stack and passes it the
                // "url" parameter.
                await NavigationService.NavigateAsync("WebSitePage", parameters);
            }
        }
    }
}

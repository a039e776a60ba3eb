using Common.Base.Enum;
using Domain.Base.Services.PortalLogin;
using Domain.Concreto.Models;
using Domain.Concreto.Services;
using LibraryShared.Classes.Dependencies;
using LibraryShared.Concret.ViewModels.Pages.MyQueries.WalletStatus;
using LibraryShared.ViewModels.Pages.WalletStatus;
using Prism.Navigation;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace LibraryShared.Concret.ViewModels.Pages.MyQueries
{
    /// <summary>
    /// Concrete variant of the queries home. It checks role access, lists the accounts and hosts
    /// the wallet status view.
    /// </summary>
    public class ConcretMyQueriesPageViewModel : MyQueriesHomePageViewModelBase
    {
        private readonly IAccountService _accountService;
        private readonly IApplicationService _applicationService;
        private readonly IFirebaseDependency _firebase;

        public override string SelectProjectIcon
        {
            get
            {
                return "Shared.pin";
            }
        }

        public ConcretMyQueriesPageViewModel(INavigationService navigationService, IApplicationService applicationService, IFirebaseDependency firebase, IAccountService accountService) : base(navigationService)
        {
            _accountService = accountService;
            _applicationService = applicationService;
            _firebase = firebase;

            // SetAccountSelected later casts CurrentView's BindingContext to
            // ConcretWalletStatusHomeViewModel. That view must carry this type when an account is
            // picked.
            WalletStatusHome.BindingContext = new ConcretWalletStatusHomeViewModel(NavigationService);
        }

        private bool _isAvailable = false;

        public override async void OnAppearing()
        {
            base.OnAppearing();

            // _isAvailable is set only in Initialize. While it is false, the permission request
            // page takes this page's place, so going back from it leaves the queries.
            if (!_isAvailable)
            {
                NavigationParameters parametersPermissions = new NavigationParameters
                {
                    { "RequestRole", RolesEnum.CONCRETE },
                    { "AppId", "85777315-719A-4D46-B69F-D36385E39533" },
                };
                await NavigationService.NavigateAsync("../RequestPermissionPage", parametersPermissions);
            }
        }

        public override async void Initialize(INavigationParameters parameters)
        {

            // Uses the same application id that OnAppearing sends to RequestPermissionPage, so the
            // two must change together.
            _isAvailable = _applicationService.IsRoleEnabledBySectionIdAndApplicationId((int)AppSectionsEnum.MyQueries, "85777315-719A-4D46-B69F-D36385E39533");

            base.Initialize(parameters);
            ProjectTitle = "Proyecto";
            if (_isAvailable)
            {
                // The usage event is sent only for users who hold the role.
                _firebase.SendEvent("Consulta pedidos Concreto", "Consulta estado de cuenta concreto");
            }

        }

        public override async Task<List<object>> GetProyects()
        {
            using (LoadingComponent.Show())
            {
                List<AccountModel> accounts = await _accountService.GetAccounts();
                // Prepends a whole-company entry that borrows the first account's client code and
                // has an empty child code. For example, [A, B] becomes ["TODA LA COMPAÑÍA", A, B].
                // An empty list stays empty.
                if (accounts.Count > 0)
                    accounts.Insert(0, new AccountModel() { WorkName = "TODA LA COMPAÑÍA", ClientCode = accounts.First().ClientCode, ChildCode = string.Empty });
                return accounts.Cast<object>().ToList();
            }
        }

        /// <summary>
        /// The account must be an AccountModel, or the cast throws.
        /// </summary>
        public override void SetAccountSelected(object account)
        {
            ((ConcretWalletStatusHomeViewModel)CurrentView.BindingContext).SetAccountSelected((AccountModel)account);
        }

    }
}

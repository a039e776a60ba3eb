/*
 * Drives the first step of placing an order: the user picks an account, then one of that account's
 * frequent products, and is sent to OrderInformationPage. The order in progress is kept as JSON in
 * user preferences under ORDER_INFORMATION. It is restored on a New navigation and rewritten
 * whenever the account or product changes. Access is gated by a role looked up each time the page
 * appears. The account command either resumes a stored order or opens a popup listing non-expired
 * accounts. A later navigation carrying "SelectedAccount" starts a fresh order and loads products.
 * A subscription to a tab event shows a general alert.
 */
using AutoMapper;
using Domain.Base.Models.PortalLogin;
using Domain.Base.Response.Alerts;
using Domain.Base.Services.PortalLogin;
using LibraryConsult.Concret.Utils.DataParty;
using Domain.Concreto.Models;
using Domain.Concreto.Models.Order;
using Domain.Concreto.Models.Product;
using Domain.Concreto.Services;
using Domain.Concreto.Services.Product;
using LibraryShared.Classes.Events;
using LibraryShared.Classes.Helpers;
using LibraryShared.Enums;
using LibraryShared.ViewModels;
using LibraryShared.ViewModels.Domain;
using Prism.Commands;
using Prism.Events;
using Prism.Navigation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Base.Dependencies.Mapper;
using Common.Base.Dependencies.Preferences;
using Common.Base.Enum;
using Common.Base.Enum.Alerts;
using Common.Shared.Services;
using Constants.Base;

namespace LibraryOrder.Concret.ViewModels.Pages.PlaceOrder
{
    public class SelectProductPageViewModel : ViewModelBase
    {
        #region Dependencies
        private readonly IAlertsService _alertsService;
        private readonly IEventAggregator _eventAggregator;
        private readonly IApplicationService _applicationService;
        private readonly IAccountService _accountService;
        private readonly IJsonService _jsonService;
        private readonly IMapper _mapper;
        private readonly IProductService _productService;
        private readonly IUserPreferencesDependency _userPreferences;
        #endregion

        #region Attributes
        /// <summary>
        /// The same id is passed to the role lookup and to RequestPermissionPage.
        /// </summary>
        private const string ApplicationId = "00000000-0000-0000-0000-000000000000";

        /// <summary>
        /// Set in OnAppearing. When it is null, SelectAccount opens the permission page instead of
        /// the account list.
        /// </summary>
        private RoleModel _roleSelected;

        /// <summary>
        /// The token is static, so every instance of this page model shares it, and Initialize
        /// subscribes only when the event does not already hold this token.
        /// </summary>
        private static SubscriptionToken _subscriptionToken;
        #endregion

        #region Properties
        /// <summary>
        /// Read from the navigation parameters in Initialize and OnNavigatedTo, and forced to Back
        /// in Product_Select before moving forward.
        /// </summary>
        public NavigationMode NavigationMode { get; set; }
        OrderInformationModel _orderInformation;
        public OrderInformationModel OrderInformation
        {
            get => _orderInformation;
            set
            {
                if (Equals(_orderInformation, value)) return;
                _orderInformation = value;
                OnPropertyChanged(nameof(OrderInformation));
            }
        }

        ICollection<ProductViewModel> _products;
        public ICollection<ProductViewModel> Products
        {
            get => _products;
            set
            {
                if (Equals(_products, value)) return;
                _products = value;
                OnPropertyChanged(nameof(Products));
            }
        }

        AccountModel _selectedAccount;
        public AccountModel SelectedAccount
        {
            get => _selectedAccount;
            set
            {
                if (Equals(_selectedAccount, value)) return;
                _selectedAccount = value;
                // This runs before the property notification, so the order is saved and the
                // product load has started when listeners hear of the change.
                OnSelectedAccountChanged();
                OnPropertyChanged(nameof(SelectedAccount));
            }
        }

        /// <summary>
        /// A new command is built on every read, so re-entry is blocked by IsBusy inside
        /// SelectAccount and not by the command.
        /// </summary>
        public ICommand SelectOptionCommand => new DelegateCommand(async () => await SelectAccount());
        #endregion

        #region Builder
        public SelectProductPageViewModel(
            INavigationService navigationService,
            IProductService productService,
            IMapperDependency mapperDependency,
            IAccountService accountService,
            IUserPreferencesDependency userPreferences,
            IEventAggregator eventAggregator,
            IAlertsService alertsService,
            IJsonService jsonService,
            IApplicationService applicationService) : base(navigationService)
        {
            _alertsService = alertsService;
            _eventAggregator = eventAggregator;
            _applicationService = applicationService;
            _accountService = accountService;
            _mapper = mapperDependency.GetMapper();
            _jsonService = jsonService;
            _productService = productService;
            _userPreferences = userPreferences;
        }
        #endregion

        #region Virtual methods
        public override void Initialize(INavigationParameters parameters)
        {
            NavigationMode = parameters.GetNavigationMode();

            // Only a New navigation restores the stored order, and other modes keep the current
            // OrderInformation.
            if (NavigationMode.Equals(NavigationMode.New))
                LoadOrderInformation();

            if (!_eventAggregator.GetEvent<SelectOrderPlaceConcreteTabEvent>().Contains(_subscriptionToken))
            {
                _subscriptionToken = _eventAggregator.GetEvent<SelectOrderPlaceConcreteTabEvent>().Subscribe(OrderTabSelected);
            }
            base.Initialize(parameters);
        }

        public override async void OnAppearing()
        {
            // The lookup runs every time the page appears. When no role is found, the permission
            // page is pushed and base.OnAppearing is skipped.
            _roleSelected = _applicationService.GetEnableRoleBySectionIdAndApplicationId((int)AppSectionsEnum.HasAccess, ApplicationId);
            if (_roleSelected == null)
            {
                var parametersPermissions = new NavigationParameters();
                parametersPermissions.Add("RequestRole", RolesEnum.PedidosororgconcretoHabilitado);
                parametersPermissions.Add("AppId", ApplicationId);
                await NavigationService.NavigateAsync("RequestPermissionPage", parametersPermissions);
            }
            else
                base.OnAppearing();
        }

        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            NavigationMode = parameters.GetNavigationMode();

            if (parameters.ContainsKey("SelectedAccount"))
            {
                // A fresh model replaces any restored order and drops its product. Account is set
                // before SelectedAccount because the product load that SelectedAccount triggers
                // reads OrderInformation.Account.ChildCode.
                OrderInformation = new OrderInformationModel();
                OrderInformation.Account = parameters.GetValue<AccountModel>("SelectedAccount");

                SelectedAccount = parameters.GetValue<AccountModel>("SelectedAccount");

                DataPartyHelper.TrackingDataParty(MasterPageEnum.OrderConcrete, "SelectProductPage",
                    "REALIZAR PEDIDO SIMPLE",
                    DataPartyAccountUtil.GetDataPartyAccountModel(SelectedAccount)
                );

                // If the account equals the current SelectedAccount, the setter does nothing and
                // no products reload. This call still stores the new order.
                SaveOrder();
            }
            base.OnNavigatedTo(parameters);
        }

        public void OnSelectedAccountChanged()
        {
            // A null account neither saves the order nor loads products.
            if (SelectedAccount == null) return;
            SaveOrder();
            // GetProducts takes the account from OrderInformation.Account, not from
            // SelectedAccount, so that account must already be set.
            GetProducts();
        }
        #endregion

        #region Private methods
        private async Task GetProducts()
        {
            try
            {
                // The loading indicator is disposed when the block ends, including when an
                // exception is thrown.
                using (LoadingComponent.Show())
                {

                    var products = await _productService.FindProductsFrequentAsync(OrderInformation.Account.ChildCode);
                    var viewModels = _mapper.Map<List<ProductViewModel>>(products);

                    viewModels.ForEach(product =>
                    {
                        // Every mapped product routes its Select event to Product_Select.
                        product.Select += Product_Select;
                    });

                    // Wrapping the list in a new collection always makes the Products setter
                    // notify.
                    Products = new ObservableCollection<ProductViewModel>(viewModels);
                }
            }
            catch (Exception ex)
            {
                // On failure Products keeps its previous list.
                ExceptionHelper.Handle(ex, this);
            }
        }

        private async Task Product_Select(ProductViewModel sender)
        {
            // The picked product is mapped into the order and saved before navigating, so a later
            // New navigation can restore it and CheckOrderInformation can offer to resume it.
            OrderInformation.Product = _mapper.Map<ProductResponseModel>(sender);

            SaveOrder();

            // This is set to Back before the forward navigation to OrderInformationPage, and the
            // page receives the account and the product as separate parameters.
            NavigationMode = NavigationMode.Back;
            var parameters = new NavigationParameters();
            parameters.Add("SelectedAccount", OrderInformation.Account);
            parameters.Add("SelectedProduct", OrderInformation.Product);
            await NavigationService.NavigateAsync("OrderInformationPage", parameters);
        }

        private async Task SelectAccount()
        {
            // A second tap while the first is still running returns at once, and the finally block
            // clears the flag on every path.
            if (IsBusy) return;
            try
            {
                IsBusy = true;

                // True means the user resumed a stored order and was sent to OrderInformationPage,
                // so nothing else happens.
                if (await CheckOrderInformation())
                    return;

                if (_roleSelected == null)
                {
                    var parametersPermissions = new NavigationParameters();
                    parametersPermissions.Add("RequestRole", RolesEnum.PedidosororgconcretoHabilitado);
                    parametersPermissions.Add("AppId", ApplicationId);
                    await NavigationService.NavigateAsync("RequestPermissionPage", parametersPermissions);
                }
                else
                {
                    using (LoadingComponent.Show())
                    {
                        var accounts = await _accountService.GetAccounts();
                        // Expired accounts are dropped, and the rest go to the popup as
                        // "AccountList". Prism's last two arguments open it modally with
                        // animation.
                        var allAccounts = accounts.Where(x => !x.IsExpired).ToList();
                        var parameters = new NavigationParameters();
                        parameters.Add("AccountList", allAccounts);
                        await NavigationService.NavigateAsync("SelectAccountPopupPage", parameters, true, true);
                    }
                }
            }
            catch (Exception ex)
            {
                await ExceptionHelper.Handle(ex, this);
            }
            finally
            {
                IsBusy = false;
            }
        }

        private void LoadOrderInformation()
        {
            var orderInformation = _userPreferences.GetStoredStringValue(GlobalConfig.ORDER_INFORMATION);
            // With nothing stored, OrderInformation keeps its current value.
            if (string.IsNullOrEmpty(orderInformation)) return;
            OrderInformation = _jsonService.Deserialize<OrderInformationModel>(orderInformation);
        }

        private async Task<bool> CheckOrderInformation()
        {
            // Without an order or a product there is no prompt, and the caller goes on to pick an
            // account.
            if (OrderInformation == null || OrderInformation?.Product == null) return false;
            var response = await DialogsComponent.Confirm("Tienes un pedido en proceso, ¿Deseas retomarlo?", "Si", "No");
            if (!response)
            {
                // Declining clears the stored order and the in-memory order's product, so the
                // prompt does not come back on the next tap.
                _userPreferences.StoreStringValue(GlobalConfig.ORDER_INFORMATION, string.Empty);
                OrderInformation.Product = null;
                return false;
            }

            if (OrderInformation.Product == null)
            {
                SelectedAccount = OrderInformation.Account;
                return false;
            }

            var parameters = new NavigationParameters();
            parameters.Add("OrderInformation", OrderInformation);
            // The whole stored order is passed as one parameter, unlike Product_Select, which
            // passes account and product separately.
            await NavigationService.NavigateAsync("OrderInformationPage", parameters);

            return true;
        }

        private void SaveOrder()
        {
            // The whole current OrderInformation is serialized and overwrites any earlier stored
            // value.
            string orderInformation = _jsonService.Serialize(OrderInformation);
            _userPreferences.StoreStringValue(GlobalConfig.ORDER_INFORMATION, orderInformation);
        }

        /// <summary>
        /// The handler runs whenever the order tab is selected. Because it is async void, every
        /// failure is caught here and shown as an alert with the exception message.
        /// </summary>
        private async void OrderTabSelected()
        {
            try
            {
                using (LoadingComponent.Show())
                {
                    var alert = await _alertsService.GetGeneralAlerts(AlertSectionEnum.OrderConcrete);

                    // An inactive alert shows nothing.
                    if (alert.AlertState == false)
                    {
                        return;
                    }

                    // The modal type picks the arguments: OnlyImage passes empty text with the
                    // image, both top-image types pass text and image, and OnlyText passes null
                    // for the image. Any other type shows nothing.
                    switch (alert.ModalTypeID)
                    {
                        case ModalTypeAlert.OnlyImage:
                            DialogsComponent.MirelorAlert(string.Empty, alert.ModalImageURL);
                            break;

                        case ModalTypeAlert.FullModalTopImage:
                        case ModalTypeAlert.SmallModalTopImage:
                            DialogsComponent.MirelorAlert(alert.ModalText, alert.ModalImageURL);
                            break;

                        case ModalTypeAlert.OnlyText:
                            DialogsComponent.MirelorAlert(alert.ModalText, null);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                await DialogsComponent.Alert(ex.Message, "Aceptar", null);
            }
        }
        #endregion
    }
}

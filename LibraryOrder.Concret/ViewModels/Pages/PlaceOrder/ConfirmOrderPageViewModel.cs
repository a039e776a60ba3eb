/*
 * Backs the final order-confirmation screen: Initialize unpacks a ConfirmOrderModel from the
 * navigation parameters into bindable properties and numbered load rows, and CompleteOrder later
 * rebuilds a service request from those same properties. A new order first re-checks contingency
 * status, then goes either to the contingency endpoint or to the normal confirm endpoint; an edit
 * (IsEditing) goes through EditOrder instead. The purchase-order picker fetches its options once,
 * selects a lone option directly, and otherwise opens a modal list whose choice returns through
 * OnNavigatedTo. A shared timer component drives the countdown properties through UpdateTimer and
 * is stopped before an order is submitted.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Input;
using AutoMapper;
using Common.Base.Dependencies.Mapper;
using Common.Base.Dependencies.Preferences;
using Common.Shared.Classes.Helpers;
using Common.Shared.Classes.Resources;
using Constants.Base;
using Domain.Base.Models;
using Domain.Base.Services.PortalLogin;
using Domain.Concreto.Clasess;
using Domain.Concreto.Models.Order;
using Domain.Concreto.Models.Order.Contingency.ConfirmOrder;
using Domain.Concreto.Models.Product;
using Domain.Concreto.Services.Order;
using Domain.Concreto.Services.Product;
using Infraestructure.Concreto.Repositories.Data;
using LibraryOrder.Concret.ViewModels.Domain;
using LibraryShared.Classes.Components.Timer;
using LibraryShared.Classes.Dependencies;
using LibraryShared.Classes.Helpers;
using LibraryShared.Concret.Classes.Models;
using LibraryShared.Enums;
using Prism.Commands;
using Prism.Events;
using Prism.Navigation;
using Prism.AppModel;
using LibraryShared.ViewModels;
using System.ComponentModel;
using Xamarin.Forms;
using ConfirmOrderModel = LibraryShared.Concret.Classes.Models.ConfirmOrderModel;

namespace LibraryOrder.Concret.ViewModels.Pages.PlaceOrder
{
    public partial class ConfirmOrderPageViewModel : ViewModelBase
    {
        /// <summary>
        /// Set to true by any load row's RegisterLoadChange callback and never reset in this class.
        /// It decides whether CreateBaseOrder sends the individual load sizes and what
        /// LoadsDistributionChanged reports.
        /// </summary>
        public bool _loadsChanged;
        private readonly IFirebaseDependency _firebase;
        private readonly IEventAggregator _eventAggregator;
        private readonly IProductService _productService;
        private readonly IMapper _mapper;
        private readonly ITimerComponent _timerComponent;
        private readonly IUpdateOrderService _updateOrderService;
        private readonly IUserPortalLoginService _userService;
        private readonly IUserPreferencesDependency _userPreferences;

        private string _selectedOptionMessage;
        private bool _enabledConfirm;
        private bool _enabledPurchaseOrder;
        private bool _isEditing;
        private bool _isWaitingPlant;
        private int _minutes;
        private string _notes;
        private OrderInformationModel _order;
        private string _orderCode;
        private ProductResponseModel _product;
        private string _purchaseOrder;
        private PurchaseOrderResponseModel _purchaseOrderOptionSelected;
        private OptionEnum _option;
        private int _seconds;
        private string _selectedOptionDate;
        private string _selectedOptionTime;
        private TimerStatusEnum _state;
        private decimal _price;
        private bool _isInContingency;
        private bool _showPrice;
        private List<PurchaseOrderResponseModel> _purchaseOrders;
        private GridLength _progressPercent;
        private GridLength _backgroundPercent;
        private string _progressOrderPurchaseMessage;
        private ICollection<LoadViewModel> _loads;

        /// <summary>
        /// Copied from the ConfirmOrderModel token in LoadOrder. It is sent with both the normal
        /// and the edit request, and it is cancelled when a normal confirmation fails twice.
        /// </summary>
        public string EditToken { get; private set; }

        /// <summary>
        /// Plain auto-property without change notification. It is filled in LoadOrder and sent as
        /// ItemId, SelectionId or the Option string, depending on which request is built.
        /// </summary>
        public int SelectedOptionId { get;set; }

        public string SelectedOptionMessage
        {
            get => _selectedOptionMessage;
            set
            {
                if (string.Equals(_selectedOptionMessage, value)) return;
                _selectedOptionMessage = value;
                OnPropertyChanged();
            }
        }

        public bool EnabledConfirm
        {
            get => _enabledConfirm;
            set
            {
                if (_enabledConfirm == value)
                    return;
                _enabledConfirm = value;
                OnPropertyChanged();
            }
        }

        public bool EnabledPurchaseOrder
        {
            get => _enabledPurchaseOrder;
            set
            {
                if (_enabledPurchaseOrder == value)
                    return;
                _enabledPurchaseOrder = value;
                OnPropertyChanged();
            }
        }

        public bool IsEditing
        {
            get => _isEditing;
            set
            {
                if (_isEditing == value)
                    return;
                _isEditing = value;
                OnPropertyChanged();
            }
        }

        public bool IsWaitingPlant
        {
            get => _isWaitingPlant;
            set
            {
                if (_isWaitingPlant == value)
                    return;
                _isWaitingPlant = value;
                OnPropertyChanged();
            }
        }

        public int Minutes
        {
            get => _minutes;
            set
            {
                if (_minutes == value)
                    return;
                _minutes = value;
                OnPropertyChanged();
            }
        }

        public string Notes
        {
            get => _notes;
            set
            {
                if (string.Equals(_notes, value))
                    return;
                _notes = value;
                OnPropertyChanged();
            }
        }

        public OrderInformationModel Order
        {
            get => _order;
            set
            {
                if (Equals(_order, value))
                    return;
                _order = value;
                OnPropertyChanged();
            }
        }

        public string OrderCode
        {
            get => _orderCode;
            set
            {
                if (string.Equals(_orderCode, value))
                {
                    return;
                }

                _orderCode = value;
                OnPropertyChanged();
            }
        }

        public ProductResponseModel Product
        {
            get => _product;
            set
            {
                if (Equals(_product, value))
                    return;
                _product = value;
                OnPropertyChanged();
            }
        }

        public string PurchaseOrder
        {
            get => _purchaseOrder;
            set
            {
                if (string.Equals(_purchaseOrder, value))
                    return;
                _purchaseOrder = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The handler reads the new value's Name, so this setter expects a non-null option.
        /// </summary>
        public PurchaseOrderResponseModel PurchaseOrderOptionSelected
        {
            get => _purchaseOrderOptionSelected;

            set
            {
                if (Equals(_purchaseOrderOptionSelected, value))
                    return;
                _purchaseOrderOptionSelected = value;
                // Runs before PropertyChanged is raised, so bindings that react to the selection
                // already see the updated PurchaseOrder text and progress values.
                OnPurchaseOrderOptionSelectedChanged();
                OnPropertyChanged();
            }
        }

        public OptionEnum Option
        {
            get => _option;
            set
            {
                if (_option == value)
                    return;
                _option = value;
                OnPropertyChanged();
            }
        }

        public int Seconds
        {
            get => _seconds;
            set
            {
                if (_seconds == value)
                    return;
                _seconds = value;
                OnPropertyChanged();
            }
        }

        public string SelectedOptionDate
        {
            get => _selectedOptionDate;
            set
            {
                if (string.Equals(_selectedOptionDate, value))
                    return;
                _selectedOptionDate = value;
                OnPropertyChanged();
            }
        }

        public string SelectedOptionTime
        {
            get => _selectedOptionTime;
            set
            {
                if (string.Equals(_selectedOptionTime, value))
                    return;
                _selectedOptionTime = value;
                OnPropertyChanged();
            }
        }

        public TimerStatusEnum State
        {
            get => _state;
            set
            {
                if (_state == value)
                    return;
                _state = value;
                OnPropertyChanged();
            }
        }

        public decimal Price
        {
            get => _price;
            set
            {
                if (decimal.Equals(_price, value))
                    return;
                _price = value;
                OnPropertyChanged();
            }
        }
        
        public bool IsInContingency
        {
            get => _isInContingency;
            set
            {
                if (_isInContingency == value)
                    return;
                _isInContingency = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The setter is private: LoadOrder derives the value from contingency and edit state
        /// rather than taking it from the caller.
        /// </summary>
        public bool ShowPrice
        {
            get => _showPrice;
            private set
            {
                if (_showPrice == value)
                    return;
                _showPrice = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The equality check compares list references, so assigning a new list always raises
        /// PropertyChanged, even when its contents match.
        /// </summary>
        public List<PurchaseOrderResponseModel> PurchaseOrders
        {
            get => _purchaseOrders;
            private set
            {
                if (Equals(PurchaseOrders, value))
                    return;
                _purchaseOrders = value;
                OnPropertyChanged();
            }
        }   

        public GridLength ProgressPercent
        {
            get => _progressPercent;
            private set
            {
                if (Equals(_progressPercent, value))
                    return;
                _progressPercent = value;
                OnPropertyChanged();
            }
        }

        public GridLength BackgroundPercent
        {
            get => _backgroundPercent;
            private set
            {
                if (Equals(_backgroundPercent, value))
                    return;
                _backgroundPercent = value;
                OnPropertyChanged();
            }
        }

        public string ProgressOrderPurchaseMessage
        {
            get => _progressOrderPurchaseMessage;
            private set
            {
                if (string.Equals(_progressOrderPurchaseMessage, value))
                    return;
                _progressOrderPurchaseMessage = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The equality check compares references: replacing the collection notifies the view, but
        /// changes to items inside it do not.
        /// </summary>
        public ICollection<LoadViewModel> Loads
        {
            get => _loads;
            set
            {
                if (Equals(Loads, value))
                    return;
                _loads = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// A new DelegateCommand is created on every read of this property. Repeat taps are blocked
        /// by the IsBusy check inside CompleteOrder, not by the command.
        /// </summary>
        public ICommand CompleteOrderCommand => new DelegateCommand(async () => await CompleteOrder());

        public ICommand PurchaseListCommand => new DelegateCommand(OpenPurchaseListEvent);

        public ConfirmOrderPageViewModel(
            INavigationService navigationService,
            IMapperDependency mapperDependency,
            ITimerComponent timerComponent,
            IUserPortalLoginService userService,
            IOrderConcretoRepository orderConcretoRepository,
            IUserPreferencesDependency userPreferences,
            IUpdateOrderService updateOrderService,
            IProductService productService,
            IFirebaseDependency firebase,
            IEventAggregator eventAggregator)
            : base(navigationService)
        {
            _firebase = firebase;
            _eventAggregator = eventAggregator;
            _productService = productService;
            _mapper = mapperDependency.GetMapper();
            _timerComponent = timerComponent;
            _updateOrderService = updateOrderService;
            _userService = userService;
            _userPreferences = userPreferences;
            // Removing the handler before adding it leaves exactly one copy of UpdateTimer on the
            // event, so each tick updates the countdown once.
            _timerComponent.Action -= UpdateTimer;
            _timerComponent.Action += UpdateTimer;
        }

        /// <summary>
        /// Reads the edit flag and the order payload, then logs an analytics event whose name
        /// depends on whether the screen is editing or creating an order.
        /// </summary>
        public override void Initialize(INavigationParameters parameters)
        {
            base.Initialize(parameters);

            // This must be set before LoadOrder runs, because LoadOrder computes ShowPrice from
            // IsEditing.
            IsEditing = parameters.ContainsKey("EditOrder") && parameters.GetValue<bool>("EditOrder");

            // Without this parameter no order data is loaded, and Order, Loads and the option
            // fields keep their defaults.
            if (parameters.ContainsKey("ConfirmOrder"))
            {
                var confirmOrder = parameters.GetValue<ConfirmOrderModel>("ConfirmOrder");
                LoadOrder(confirmOrder);
            }

            if (IsEditing)
            {
                _firebase.SendEvent("Consulta pedidos Concreto", "Modificar confirmación pedido concreto");
            }
            else
            {
                _firebase.SendEvent("Pedidos Concreto", "Confirmación Pedido Concreto");
            }
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            // The modal list opened by OpenPurchaseListEvent passes Key "OrderPurchase", so only a
            // return from that list changes the selected purchase order.
            if (parameters.TryGetValue("Key", out string key) && key == "OrderPurchase")
            {
                PurchaseOrderOptionSelected = parameters.GetValue<PurchaseOrderResponseModel>("ItemSelected");
            }
        }

        /// <summary>
        /// Maps the chosen option to the PurchaseOrder text. "Otra" and "Otro" clear the text and
        /// leave the progress bar untouched. "No Aplica" writes "N/A", which SetPurchaseOrderData
        /// keeps only when the option's PurchaseOrderCode is null. Any other option uses its code
        /// and refreshes the progress bar.
        /// </summary>
        public void OnPurchaseOrderOptionSelectedChanged()
        {
            switch (PurchaseOrderOptionSelected.Name)
            {
                case "Otra":
                case "Otro":
                    PurchaseOrder = string.Empty;
                    break;
                case "No Aplica":
                    PurchaseOrder = "N/A";
                    SetPurchaseOrderData();
                    break;
                default:
                    PurchaseOrder = PurchaseOrderOptionSelected.PurchaseOrderCode;
                    SetPurchaseOrderData();
                    break;
            }
        }

        private void LoadOrder(ConfirmOrderModel confirmOrder)
        {
            this.EnabledConfirm = confirmOrder.EnabledConfirm;
            this.EnabledPurchaseOrder = confirmOrder.EnabledPurchaseOrder;
            this.IsWaitingPlant = confirmOrder.IsWaitingPlant;

            // Load rows are mapped from the model's loads and numbered from 1, so three loads get
            // indexes 1, 2 and 3. These indexes appear in the load-change analytics message.
            List<LoadViewModel> loadOrder = _mapper.Map<List<LoadViewModel>>(confirmOrder.Loads);

            for (int iload = 0; iload < loadOrder.Count; iload++)
            {
                loadOrder[iload].Index = iload + 1;
            }

            Loads = new ObservableCollection<LoadViewModel>(loadOrder);

            foreach (var loadItem in Loads)
            {
                // Each row reports edits through this callback. It marks the distribution as
                // changed so CreateBaseOrder sends the new sizes, and it traces the row index and
                // new size.
                loadItem.RegisterLoadChange = (loadChanged) =>
                {
                    _loadsChanged = true;
                    AppCenterAnalyticsHelper.RegisterEvent(TypeEvent.Trace, string.Format(AppCenterLogMessage.ChangeLoadSizeEvent, loadChanged.Index, loadChanged.LoadSize));
                };
            }

            this.Order = confirmOrder.Order;
            this.OrderCode = confirmOrder.OrderCode;
            this.Price = confirmOrder.Price;
            this.Option = confirmOrder.SelectedOption;
            this.SelectedOptionDate = confirmOrder.SelectedOptionDate;
            this.SelectedOptionId = confirmOrder.SelectedOptionId;
            this.SelectedOptionMessage = confirmOrder.SelectedOptionMessage;
            this.SelectedOptionTime = confirmOrder.SelectedOptionTime;
            this.EditToken = confirmOrder.Token;
            // A contingency status of "1" marks the order as in contingency. A null
            // IsInContingency object counts as not in contingency.
            this.IsInContingency = Order.IsInContingency?.Status == "1";
            // The price is shown only for new orders outside contingency.
            this.ShowPrice = !IsInContingency && !IsEditing;
        }

        /// <summary>
        /// Fires from PurchaseListCommand. IsBusy stops a second tap from starting another fetch or
        /// opening a second popup.
        /// </summary>
        private async void OpenPurchaseListEvent()
        {
            if (IsBusy) return;

            try
            {
                IsBusy = true;

                // Purchase orders are fetched only on the first open. A null service result is
                // replaced by an empty list, so later calls skip the fetch and Count does not
                // fail.
                if (PurchaseOrders == null)
                {
                    using (LoadingComponent.Show())
                    {
                        PurchaseOrders = await _productService.GetPurchaseOrders(new PurchaseOrderRequestModel
                        {
                            JobCode = Order.Account.ChildCode,
                            ProductCode = Order.Product.Code
                        });
                        PurchaseOrders = PurchaseOrders ?? new List<PurchaseOrderResponseModel>();
                    }
                }

                // With exactly one option, it is selected without showing the list. IsBusy is
                // reset here because the return skips the reset at the end of the method. With
                // zero options, the list still opens, empty.
                if (PurchaseOrders.Count == 1)
                {
                    PurchaseOrderOptionSelected = PurchaseOrders.First();
                    IsBusy = false;
                    return;
                }

                NavigationParameters parameters = new NavigationParameters
                {
                    { "Source", PurchaseOrders },
                    {"Key", "OrderPurchase"}
                };
                await this.NavigationService.NavigateAsync("CustomSelectPopUpPage", parameters, useModalNavigation: true);

            }
            catch (Exception ex)
            {
                await ExceptionHelper.Handle(ex, this);
            }
            IsBusy = false;
        }

        private void SetPurchaseOrderData()
        {
            // Keeps the current PurchaseOrder text when the option has no code; this is how "N/A"
            // survives for "No Aplica".
            PurchaseOrder = PurchaseOrderOptionSelected.PurchaseOrderCode ?? PurchaseOrder;

            // Finds the option's line for the ordered product by product code. The progress bar
            // shows the quantity already used against the initial quantity: with an initial
            // quantity of 100 and a current quantity of 40, the bar gets 60 of 100. With no
            // matching line, it gets 0 of 1.
            PurchaseOrderProductModel product = PurchaseOrderOptionSelected.PurchaseOrderProducts?.FirstOrDefault(purchaseProduct => purchaseProduct.ProductCode == Order.Product.Code);
            var totalProduct = (product?.InitialQuantity - product?.CurrentQuantity) ?? 0;

            SetProgressBar(totalProduct, product?.InitialQuantity ?? 1);
        }

        /// <summary>
        /// Submits the order. Any exception from validation or from the services ends in an alert,
        /// and IsBusy is cleared at the end.
        /// </summary>
        private async Task CompleteOrder()
        {
            if (IsBusy) return;

            var parameters = new NavigationParameters();

            try
            {
                using (LoadingComponent.Show())
                {
                    IsBusy = true;
                    Validate();

                    // Edits leave here. IsBusy is reset by hand because the return skips the final
                    // reset. EditOrder handles its own errors, so the catch blocks below never see
                    // edit failures.
                    if (IsEditing)
                    {
                        await EditOrder();
                        IsBusy = false;
                        return;
                    }

                    // The countdown stops before submission, so it no longer updates the screen
                    // while the request is in flight.
                    _timerComponent.Stop();

                    // The status is asked for again unless the order was already in contingency.
                    // This lets a contingency that began after the order was loaded still route
                    // the order to the contingency endpoint.
                    if (Order.IsInContingency == null || Order.IsInContingency.Status != "1")
                    {
                        Order.IsInContingency = await _updateOrderService.GetContingencyStatus();
                    }

                    CompletedOrderModel completedOrder;
                    if (Order.IsInContingency?.Status == "1")
                    {
                        completedOrder = await CreateContingencyOrder();
                    }
                    else
                    {
                        completedOrder = await CreateNormalOrder(parameters);
                    }

                    // Stored order information is cleared only after a confirmation succeeds. If a
                    // service call throws, this line is skipped and the stored data remains.
                    _userPreferences.StoreStringValue(GlobalConfig.ORDER_INFORMATION, string.Empty);

                    parameters.Add("CompletedOrder", completedOrder);

                    GlobalConfig.ANALYTICS_REGISTER_NEXT_EVENT = false;

                    // The absolute URI replaces the navigation stack, so the user cannot go back
                    // to this confirmation page.
                    await NavigationService.NavigateAsync("/ConcretMainPage/NavigationPage/ConcretContainerPage", parameters);
                }
            }
            catch (FormatException)
            {
                await DialogsComponent.Alert("Algunos valores en la carga son incorrectos.");
            }
            catch (Exception ex)
            {
                await DialogsComponent.Alert(ex.Message);
            }
            IsBusy = false;
        }
        
        private async Task<CompletedOrderModel> CreateContingencyOrder()
        {
            // int.TryParse sets its output to 0 on failure, so a missing or non-numeric interval
            // or adjustment is sent as 0.
            var interval = 0;
            var adjustQty = 0;

            int.TryParse(this.Order.Interval, out interval);
            int.TryParse(this.Order.AdjustQuantity, out adjustQty);

            UserModel userCurrent = _userService.GetUser();

            ConfirmOrderContingencyModel requestContingency = new ConfirmOrderContingencyModel()
            {
                AdjustQuantity = adjustQty,
                Available = 0,
                ParentCode = this.Order.Account.ClientCode,
                Instructions = this.Notes ?? "",
                Intervals = interval,
                ItemId = this.SelectedOptionId,
                Multiline = 0,
                UserName = $"{userCurrent.Name} {userCurrent.LastName}",
                NotificationType = "Simple",
                OrderDate = this.SelectedOptionDate,
                UserPhone = userCurrent.Phone,
                Po = this.PurchaseOrder,
                ChildCode = this.Order.Account.ChildCode,
                ServiceCode = this.Order.Bomb ? 1 : 0,
                StartTime = this.SelectedOptionTime,
                UnloadTime = 0,
                UserMail = userCurrent.Email,
                Take = new TakeConfirmModel()
                {
                    Delivery = this.Order.Address,
                    Nit = _userPreferences.GetStoredStringValue(GlobalConfig.CURRENT_NIT),
                    ProjectName = this.Order.Account.WorkName
                },
                Products = new ProductListContingencyModel()
                {
                    MainOrder = new MainOrderContingencyModel()
                    {
                        OrderCode = ""
                    },
                    Product = new List<ProductMainContingencyModel>
                    {
                        new ProductMainContingencyModel()
                        {
                            // A null NumberLoad gives a load size of 0. The (int) casts drop any
                            // fraction, so a quantity of 7.5 is sent as 7.
                            Product = new ProductContingencyModel()
                            {
                                LoadSize = (int)Order.Account.NumberLoad.GetValueOrDefault(),
                                ProductCode = this.Order.Product.Code,
                                ProductName = this.Order.Product.Name,
                                Quantity = (int)this.Order.Quantity,
                                Sequence = 1,
                                UsageCode = this.Order.ProductUse.Code,
                                UsageName = this.Order.ProductUse.Description
                            }
                        }
                    }
                }
            };

            // The returned code is the first preorder number. An empty Preorders list makes First
            // throw, and CompleteOrder shows that exception as an alert.
            ResponseConfirmOrderContingencyModel resultContingency = await _updateOrderService.ConfirmOrderInContingency(requestContingency);

            // The contingency service's reply is not shown to the user; this fixed review message
            // is used as the confirmation response instead.
            ConfirmResponseModel responseToConfirm = new ConfirmResponseModel()
            {
                Message =
                    "Tu pedido ha quedado en revisión, nos estaremos comunicando contigo en el transcurso del día."
            };
            
            return new CompletedOrderModel
            {
                Bomb = Order.Bomb,
                DeliveryDate = SelectedOptionDate,
                IsWaitingPlant = IsWaitingPlant,
                IsInContingency = true,
                Order = Order,
                OrderCode = resultContingency.Preorders.First().Preorder.ToString(),
                Price = Price,
                Response = responseToConfirm
            };
        }
        
        /// <summary>
        /// Confirms through the normal endpoint. A null response is retried once after 500 ms. A
        /// second null cancels the edit token, navigates back two pages and throws, and
        /// CompleteOrder shows the thrown message in an alert.
        /// </summary>
        private async Task<CompletedOrderModel> CreateNormalOrder(NavigationParameters parameters)
        {
            var order = CreateBaseOrder();

            var response = await _updateOrderService.ConfirmOrderAsycn(order);
            if(response == null)
            {
                await Task.Delay(500);
                response = await _updateOrderService.ConfirmOrderAsycn(order);
            }
            if (response == null)
            {
                _updateOrderService.CancelTokenAsync(EditToken);
                await NavigationService.NavigateAsync("../../", parameters);
                // Because response is null at this point, the alert always shows the fixed
                // try-again-later text.
                throw new Exception(response == null ? "Error en la respuesta a su solicitud por favor intente más tarde" : response.Message);
            }

            return new CompletedOrderModel
            {
                Bomb = Order.Bomb,
                DeliveryDate = order.DeliveryDate,
                IsWaitingPlant = IsWaitingPlant,
                Order = Order,
                OrderCode = OrderCode,
                Price = Price,
                Response = response
            };
        }

        private BaseConfirmOrderModel CreateBaseOrder()
        {
            // Removes every double-quote character from the product name, so a name containing
            // 3000" is sent as 3000.
            var regex = new Regex(@"""");
            var productName = regex.Replace(Order.Product.Name, "");
            
            // Every load is parsed, even when none changed. Only digits and a decimal point are
            // accepted under the invariant culture: "7.5" gives 7.5, while "7,5", "-1" or " 7"
            // throw FormatException.
            var loadArray = Loads.Select(l => decimal.Parse(l.LoadSize, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture)).ToArray();

            var order = new BaseConfirmOrderModel
            {
                Confirmed = EnabledConfirm,
                ChildCode = Order.Account.ChildCode,
                LoadsDistributionChanged = _loadsChanged,
                Notes = Notes ?? string.Empty,
                OrderCode = OrderCode,
                PONumber = PurchaseOrder ?? "",
                Price = Price,
                ProductName = productName,
                ProductCode = Order.Product.Code,
                ProjectAddress = Order.Account.JobAddress,
                Quantity = (decimal)Order.Quantity,
                DeliveryDate = SelectedOptionDate,
                SelectionId = SelectedOptionId,
                Message = SelectedOptionMessage,
                Source = "APP",
                Time = SelectedOptionTime,
                Token = EditToken,
            };
            
            // Load sizes are sent only after the user changed a row. Otherwise LoadsSized stays
            // unset and the service keeps its own distribution.
            if (_loadsChanged)
            {
                order.LoadsSized = loadArray;
            }

            return order;
        }

        /// <summary>
        /// Runs on every timer action and copies the remaining time into the bound properties.
        /// Minutes and Seconds are time components, so 2 minutes 5 seconds left gives 2 and 5.
        /// </summary>
        private void UpdateTimer()
        {
            Minutes = _timerComponent.RemainTime.Minutes;
            Seconds = _timerComponent.RemainTime.Seconds;
            State = _timerComponent.State;
        }

        private async Task EditOrder()
        {
            try
            {
                // The same parsing rules as CreateBaseOrder apply here. A FormatException here is
                // caught below and shown with the parser's own message.
                var loadList = Loads.Select(l => decimal.Parse(l.LoadSize, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture)).ToArray();

                var request = new ConfirmModifyRequestModel
                {
                    Country = "COL",
                    Cancelled = 0,
                    Date = Order.Date.ToString("yyyy-MM-dd"),
                    LoadSized = loadList.Select(x => Convert.ToInt32(x)).ToList(),
                    Option = SelectedOptionId.ToString(),
                    Token = EditToken,
                    TypeApp = "App",
                    CurrentQuantity = Order.CurrentQuantity,
                    NewQuantity = (decimal)Order.Quantity,
                    CurrentPO = Order.CurrentPO,
                    NewPurchaseOrder = Order.NewPurchaseOrder,
                };

                // The timer stops only after the request has been built. A parse failure above
                // leaves the countdown running.
                _timerComponent.Stop();

                var response = await _updateOrderService.ConfirmOrderModifyAsycn(request, "YOUR_SERVICE_USER", "YOUR_SERVICE_PASSWORD");

                // The service's Message decides the outcome. With an empty message nothing else
                // happens and the page stays open. A null response throws and ends in the alert
                // below.
                if (!string.IsNullOrEmpty(response.Message))
                {
                    // The edited order takes the start time returned by the service before it is
                    // passed to the container page together with the new order code.
                    Order.Date = response.NewStartTime;

                    var parameters = new NavigationParameters();
                    parameters.Add("EditedOrder", Order);
                    parameters.Add("NewOrderCode", response.NewOrderCode);

                    GlobalConfig.ANALYTICS_REGISTER_NEXT_EVENT = false;
                    await NavigationService.NavigateAsync("/ConcretMainPage/NavigationPage/ConcretContainerPage", parameters);
                }
            }
            catch (Exception ex)
            {
                await DialogsComponent.Alert(ex.Message);
            }
        }
    }
}

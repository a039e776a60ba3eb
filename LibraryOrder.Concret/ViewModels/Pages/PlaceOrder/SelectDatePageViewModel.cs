/*
 * A Prism and Xamarin.Forms view model that shows dated groups of delivery options and lets the
 * user pick one within a countdown. Initialize reads the navigation parameters. A web order
 * restarts the shared timer component and a one-second local poll. Either a web order or a stored
 * web order is turned into OptionGroups, and each option's Select event is routed to
 * Option_Select. Option_Select builds a ConfirmOrderModel and opens ConfirmOrderPage, while timer
 * ticks refresh Minutes, Seconds and State. When the remaining time reaches zero, CancelOrder
 * releases the token and navigates back, and EditProduct resets the saved order and returns to the
 * root page.
 */
using AutoMapper;
using Common.Base.Dependencies.Mapper;
using Common.Base.Dependencies.Preferences;
using Common.Shared.Classes.Helpers;
using Common.Shared.Classes.Resources;
using Common.Shared.Services;
using Constants.Base;
using Domain.Concreto.Clasess;
using Domain.Concreto.Models.ModifyOrder;
using Domain.Concreto.Models.Order;
using Domain.Concreto.Services.Order;
using LibraryShared.Classes.Components.Timer;
using LibraryShared.Classes.Dependencies;
using LibraryShared.Concret.Classes.Models;
using LibraryShared.Enums;
using LibraryShared.ViewModels;
using Newtonsoft.Json;
using Prism.Navigation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Base.Infraestructure.DTO.StroreOrder;
using ConfirmOrderModel = LibraryShared.Concret.Classes.Models.ConfirmOrderModel;

namespace LibraryOrder.Concret.ViewModels.Pages.PlaceOrder
{
    public class SelectDatePageViewModel : ViewModelBase
    {
        /// <summary>
        /// An option whose Message equals this code is treated as EnPlanta whatever its numeric
        /// Type is, in both the web-order and stored-order loaders.
        /// </summary>
        private const string _waitingPlantCode = "PE1";
        /// <summary>
        /// Alternatives are numbered from this value, and the counter is reset for every option
        /// group, so each day starts again at ALTERNATIVA 1.
        /// </summary>
        private const int _initialAlternativeCounter = 1;
        private readonly IFirebaseDependency _firebase;
        private readonly IJsonService _jsonService;
        private readonly IMapper _mapper;
        private readonly ITimerComponent _timerComponent;
        private readonly IUserPreferencesDependency _userPreferences;
        private readonly IUpdateOrderService _updateOrderService;
        private bool isEditing;
        /// <summary>
        /// Set when an option is selected and ConfirmOrderPage is opened, and cleared in
        /// OnNavigatedTo after the waiting-plant check. CancelOrder reads it to decide whether a
        /// second page must be popped.
        /// </summary>
        public bool InReview { get; set; }
        /// <summary>
        /// True only while the edit-product confirmation dialog is open; CancelOrder then performs
        /// an extra GoBackAsync.
        /// </summary>
        public bool InEditProductQuestion { get; set; }
        /// <summary>
        /// Keeps the one-second poll started by StartLocalTimer alive; it is cleared only when this
        /// page is left by back navigation.
        /// </summary>
        public bool IsRunningLocalTimer { get; set; }
        public StoreOrderModifyResponseModel StoreWebOrder { get; set; }
        public WebOrderModel WebOrder { get; set; }
        public bool IsEditing
        {
            get => isEditing;
            set
            {
                if (isEditing == value) return;
                isEditing = value;
                RaisePropertyChanged(nameof(IsEditing));
            }
        }
        private bool isInContingency;
        public bool IsInContingency
        {
            get => isInContingency;
            set
            {
                if (isInContingency == value) return;
                isInContingency = value;
                RaisePropertyChanged(nameof(IsInContingency));
            }
        }
        private int minutes;
        public int Minutes
        {
            get => minutes;
            set
            {
                if (minutes == value) return;
                minutes = value;
                RaisePropertyChanged(nameof(Minutes));
            }
        }
        private OrderInformationModel order;
        public OrderInformationModel Order
        {
            get => order;
            set
            {
                if (Equals(order, value)) return;
                order = value;
                RaisePropertyChanged(nameof(Order));
            }
        }
        private int seconds;
        public int Seconds
        {
            get => seconds;
            set
            {
                if (seconds == value) return;
                seconds = value;
                RaisePropertyChanged(nameof(Seconds));
            }
        }
        private TimerStatusEnum state;
        public TimerStatusEnum State
        {
            get => state;
            set
            {
                if (state == value) return;
                state = value;
                RaisePropertyChanged(nameof(State));
            }
        }
        private ICollection<Domain.OptionGroupViewModel> optionGroups;
        public ICollection<Domain.OptionGroupViewModel> OptionGroups
        {
            get => optionGroups;
            set
            {
                if (Equals(OptionGroups, value)) return;
                optionGroups = value;
                RaisePropertyChanged(nameof(OptionGroups));
            }
        }
        public SelectDatePageViewModel(INavigationService navigationService,
                                       IMapperDependency mapperDependency,
                                       ITimerComponent timerComponent,
                                       IFirebaseDependency firebase,
                                       IUpdateOrderService updateOrderService,
                                       IJsonService jsonService,
                                       IUserPreferencesDependency userPreferences) : base(navigationService)
        {
            _updateOrderService = updateOrderService;
            _firebase = firebase;
            _jsonService = jsonService;
            _mapper = mapperDependency.GetMapper();
            _timerComponent = timerComponent;
            _userPreferences = userPreferences;
            // Removing the handler before adding it keeps UpdateTimer from being attached twice
            // when the same timer component instance is handed to this view model again.
            _timerComponent.Action -= UpdateTimer;
            _timerComponent.Action += UpdateTimer;
        }

        public override void Initialize(INavigationParameters parameters)
        {
            // Order is read before WebOrder so that IsInContingency is already known when
            // LoadWebOrder copies it onto every option. Contingency holds only when Status is
            // exactly "1", and a null IsInContingency gives false.
            if (parameters.ContainsKey("Order"))
            {
                Order = parameters.GetValue<OrderInformationModel>("Order");
                IsInContingency = Order.IsInContingency?.Status == "1";
            }
            if (parameters.ContainsKey("WebOrder"))
            {
                WebOrder = parameters.GetValue<WebOrderModel>("WebOrder");
                // Stopping first restarts the countdown from this web order's TokenExprTime
                // instead of continuing a previous run.
                _timerComponent.Stop();
                _timerComponent.Start(WebOrder.TokenExprTime);
                StartLocalTimer();
                LoadWebOrder();
            }
            // When both keys are present, the stored order is loaded last and its groups replace
            // those built from the web order.
            if (parameters.ContainsKey("StoredWebOrder"))
            {
                StoreWebOrder = parameters.GetValue<StoreOrderModifyResponseModel>("StoredWebOrder");
                LoadStoredWebOrder();
            }
            // Only the presence of the "EditOrder" key counts, not its value, and the choice also
            // selects which analytics event is sent below.
            IsEditing = parameters.ContainsKey("EditOrder");
            if (IsEditing)
            {
                _firebase.SendEvent("Consulta pedidos Concreto", "Modificar programación pedido concreto");
            }
            else
            {
                _firebase.SendEvent("Pedidos Concreto", "Programación Pedido Concreto");
            }
            base.Initialize(parameters);
        }
        public override void OnNavigatedFrom(INavigationParameters parameters)
        {
            // Forward navigation to ConfirmOrderPage keeps the local poll running, so expiry can
            // still be detected while that page is shown.
            if (parameters.GetNavigationMode() == NavigationMode.Back) IsRunningLocalTimer = false;
            base.OnNavigatedFrom(parameters);
        }
        /// <summary>
        /// The check runs before InReview is reset, so returning here from ConfirmOrderPage, where
        /// InReview is still true, does not show the review alert again.
        /// </summary>
        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            await CheckWaitingPlant();
            InReview = false;
            base.OnNavigatedTo(parameters);
        }
        private async Task CheckWaitingPlant()
        {
            if(!InReview && WebOrder != null)
            {
                // WebOrder is non-null here, so the stored order's first group is consulted only
                // when OptionDayOne or its WaitingPlant value is null. It then yields true if any
                // option there is EnPlanta, and when both sources are null the result is null and
                // no alert is shown.
                bool? isWaiting = WebOrder?.OptionDayOne?.WaitingPlant ?? StoreWebOrder?.OptionGroupOne?.Any(x => x.Type == (int)OptionEnum.EnPlanta);
                if (isWaiting == true && IsInContingency)
                {
                    await DialogsComponent.Alert("Pedido en Revisión", "Aceptar");
                }
            }
        }
        /// <summary>
        /// Days one to three are taken in that order and null days are skipped, so zero to three
        /// groups result. Each group and option is mapped by AutoMapper before titles and flags are
        /// applied.
        /// </summary>
        private void LoadWebOrder()
        {
            if (WebOrder == null) return;
            List<Domain.OptionGroupViewModel> groups = new List<Domain.OptionGroupViewModel>();
            List<OptionGroupModel> optionsWebOrderModels = new List<OptionGroupModel>();
            if(WebOrder.OptionDayOne != null)
            optionsWebOrderModels.Add(WebOrder.OptionDayOne);
            if(WebOrder.OptionDayTwo != null)
            optionsWebOrderModels.Add(WebOrder.OptionDayTwo);
            if(WebOrder.OptionDayThree != null)
            optionsWebOrderModels.Add(WebOrder.OptionDayThree);
            foreach (OptionGroupModel item in optionsWebOrderModels)
            {
                int counterAlternative = _initialAlternativeCounter;
                Domain.OptionGroupViewModel groupItem = _mapper.Map<Domain.OptionGroupViewModel>(item);
                List<Domain.OptionViewModel> optionsItem = new List<Domain.OptionViewModel>();
                foreach (OptionModel option in item.OptionList)
                {
                    Domain.OptionViewModel optionItem = _mapper.Map<Domain.OptionViewModel>(option);
                    optionItem.Select += Option_Select;
                    // The waiting-plant message code takes precedence over the numeric type when
                    // deciding the option kind.
                    optionItem.Option = option.Message == _waitingPlantCode ? OptionEnum.EnPlanta : (OptionEnum)option.Type;
                    optionItem.IsInContingency = IsInContingency;
                    // Only the default branch advances the counter. For example, kinds TuOpcion,
                    // other, other and EnPlanta become TU OPCIÓN, ALTERNATIVA 1, ALTERNATIVA 2 and
                    // EN REVISIÓN.
                    switch (optionItem.Option)
                    {
                        case OptionEnum.EnPlanta:
                            optionItem.OptionTitle = "EN REVISIÓN";
                            break;
                        case OptionEnum.TuOpcion:
                            optionItem.OptionTitle = "TU OPCIÓN";
                            break;
                        default:
                            optionItem.OptionTitle = $"ALTERNATIVA {counterAlternative}";
                            counterAlternative++;
                            break;
                    }
                    optionsItem.Add(optionItem);
                }
                groupItem.Options = optionsItem;
                groups.Add(groupItem);
            }
            // A new collection instance is assigned, so the Equals check in the setter passes and
            // bindings get the property-changed notification.
            OptionGroups = new ObservableCollection<Domain.OptionGroupViewModel>(groups);
        }
        private void LoadStoredWebOrder()
        {
            // The three stored groups are appended in order, and LoadOptions skips null or empty
            // ones, so the bound list can hold fewer than three days.
            if (StoreWebOrder == null) return;
            List<Domain.OptionGroupViewModel> groups = new List<Domain.OptionGroupViewModel>();
            LoadOptions(groups, StoreWebOrder.OptionGroupOne);
            LoadOptions(groups, StoreWebOrder.OptionGroupTwo);
            LoadOptions(groups, StoreWebOrder.OptionGroupThree);
            OptionGroups = new ObservableCollection<Domain.OptionGroupViewModel>(groups);
        }
        private void LoadOptions(List<Domain.OptionGroupViewModel> optionGroups, List<OptionGroup> group)
        {
            int counterAlternative = _initialAlternativeCounter;
            if (group == null || group.Count == 0) return;
            // The group header comes from the first option's Date. ParseExact throws a
            // FormatException unless the text is exactly four-digit year, two-digit month and
            // two-digit day.
            DateTime date = DateTime.ParseExact(group.First().Date, "yyyy-MM-dd", CultureInfo.InvariantCulture);
            // GroupDay is the abbreviated Spanish (Colombia) weekday plus the two-digit day,
            // GroupDate is the unpadded month number and GroupMonthYear is the year. Address and
            // token come from the stored order, not the option.
            Domain.OptionGroupViewModel groupItem = new Domain.OptionGroupViewModel
            {
                GroupDay = date.ToString("ddd dd", CultureInfo.CreateSpecificCulture("es-CO")),
                GroupDate = date.Month.ToString(),
                GroupMonthYear = date.Year.ToString(),
                DateString = group.First().Date,
                Date = date,
                Address = StoreWebOrder.ProjectAddress,
                TokenModify = StoreWebOrder.Token,
            };
            groupItem.Options = new List<Domain.OptionViewModel>();
            foreach (var item in group)
            {
                // Options are built field by field here instead of mapped. Duration falls back to
                // "0" when null, the two enabled flags hold only when the source value is 1, and
                // MixerCount is the number of loads. EndTimeString keeps the full date and time,
                // while StartTimeString keeps only the time of day.
                Domain.OptionViewModel optionItem = new Domain.OptionViewModel
                {
                    Date = item.Date,
                    Duration = item.Duration != null ? item.Duration.ToString() : "0",
                    EnabledConfirm = item.EnabledConfirm == 1,
                    Enabled_PO = StoreWebOrder.EnabledPo == 1,
                    EndTimeString = item.EndTime.ToString("yyyy-MM-dd'T'HH:mm:ss"),
                    Message = item.Message,
                    MixerCount = item.Loads.Count,
                    OptionId = item.OptionId,
                    OrderCode = item.OrderCode.ToString(),
                    Quantity = item.Quantity,
                    StartTimeString = item.StartTime.ToString("HH:mm:ss"),
                };
                optionItem.Select += Option_Select;
                optionItem.Option = item.Message == _waitingPlantCode ? OptionEnum.EnPlanta : (OptionEnum)item.Type;
                    switch (optionItem.Option)
                    {
                        case OptionEnum.EnPlanta:
                            optionItem.OptionTitle = "EN REVISIÓN";
                            break;
                        case OptionEnum.TuOpcion:
                            optionItem.OptionTitle = "TU OPCIÓN";
                            break;
                        default:
                            optionItem.OptionTitle = $"ALTERNATIVA {counterAlternative}";
                            counterAlternative++;
                            break;
                    }
                // Each load becomes a LoadModel whose TimeAtJob and MixerCode are plain ToString
                // conversions, so TimeAtJob follows the current culture's formatting.
                optionItem.LoadList = item.Loads.Select(l => new LoadModel
                {
                    TimeAtJob = l.UnloadTime.ToString(),
                    LoadSize = l.LoadSize,
                    Interval = l.Intervals,
                    MixerCode = l.MixerCode.ToString()
                }).ToList();
                groupItem.Options.Add(optionItem);
            }
            optionGroups.Add(groupItem);
        }
        /// <summary>
        /// The IsBusy guard drops taps that arrive while a previous selection is still navigating.
        /// InReview is set before navigation, so a timeout on the confirmation page pops both pages
        /// and the review alert is skipped on return.
        /// </summary>
        private async Task Option_Select(Domain.OptionViewModel sender)
        {
            if (IsBusy) return;
            try
            {
                IsBusy = true;
                InReview = true;
                // A purchase order can be entered only when the option allows it and the order is
                // not being edited. The token prefers the web order's over the stored order's, and
                // NewQuantity is the order quantity cast to decimal.
                ConfirmOrderModel confirmOrder = new ConfirmOrderModel
                {
                    EnabledConfirm = sender.EnabledConfirm,
                    EnabledPurchaseOrder = sender.Enabled_PO && !IsEditing,
                    IsWaitingPlant = sender.Option == OptionEnum.EnPlanta,
                    Loads = sender.LoadList,
                    Order = Order,
                    OrderCode = sender.OrderCode,
                    Price = sender.Price,
                    SelectedOption = sender.Option,
                    SelectedOptionDate = sender.Date,
                    SelectedOptionId = sender.OptionId,
                    SelectedOptionMessage = sender.Message,
                    SelectedOptionTime = sender.StartTimeString,
                    Token = WebOrder?.Token ?? StoreWebOrder?.Token,
                    WebOrder = WebOrder,
                    CurrentPO = Order.CurrentPO,
                    CurrentQuantity = Order.CurrentQuantity,
                    NewPurchaseOrder = Order.NewPurchaseOrder,
                    NewQuantity = (decimal)Order.Quantity,
                };
                NavigationParameters parameters = new NavigationParameters();
                parameters.Add("ConfirmOrder", confirmOrder);
                parameters.Add("EditOrder", IsEditing);
                await NavigationService.NavigateAsync("ConfirmOrderPage", parameters);
                // The analytics event is recorded only after NavigateAsync completes, so a
                // navigation exception skips it and is shown through the alert below.
                Dictionary<string, string> additionalInformation = new Dictionary<string, string>
                {
                    { "OrderSummary", JsonConvert.SerializeObject(confirmOrder) }
                };
                AppCenterAnalyticsHelper.RegisterEvent(TypeEvent.Event, AppCenterLogMessage.AlternativeProgranSelectEvent, additionalInformation);
            }
            catch (Exception ex)
            {
                await DialogsComponent.Alert(ex.Message, "Aceptar");
            }
            finally
            {
                // IsBusy is cleared in every path, including after an error alert, so the options
                // can be tapped again.
                IsBusy = false;
            }
        }
        /// <summary>
        /// Invoked through the timer component's Action. It copies only the minute and second
        /// components of RemainTime, so 01:02:03 shows as 2 minutes and 3 seconds, and 00:04:37
        /// shows as 4 and 37.
        /// </summary>
        private void UpdateTimer()
        {
            Minutes = _timerComponent.RemainTime.Minutes;
            Seconds = _timerComponent.RemainTime.Seconds;
            State = _timerComponent.State;
        }
        private void StartLocalTimer()
        {
            IsRunningLocalTimer = true;
            // Device.StartTimer calls the callback every second and stops once it returns false,
            // which happens after the timer component stops or IsRunningLocalTimer is cleared.
            // Expiry is detected only when RemainTime equals exactly zero, and the task returned
            // by CancelOrder is not awaited.
            Device.StartTimer(TimeSpan.FromSeconds(1), () =>
            {
                if (_timerComponent.RemainTime == TimeSpan.Zero) CancelOrder();
                return _timerComponent.IsRunning && IsRunningLocalTimer;
            });
        }
        /// <summary>
        /// The token cancellation call is not awaited, so navigation starts right away. One pop
        /// leaves this page, and a second pop follows when the confirmation page was opened or the
        /// edit dialog was showing. The expiry alert is shown last.
        /// </summary>
        private async Task CancelOrder()
        {
            NavigationParameters parameters = new NavigationParameters();
            _updateOrderService.CancelTokenAsync(WebOrder?.Token);

            await NavigationService.GoBackAsync(parameters);
            if(InReview || InEditProductQuestion)
                await NavigationService.GoBackAsync(parameters);
            await DialogsComponent.Alert("El tiempo de tu solicitud ha terminado, por favor vuelve a realizar tu pedido.", "Aceptar");
        }
        /// <summary>
        /// Every read of the property creates a new DelegateCommand wrapping EditProduct.
        /// </summary>
        public ICommand EditProductCommand { get => new Prism.Commands.DelegateCommand(async () => await EditProduct()); }
        private async Task EditProduct()
        {
            if (IsBusy) return;
            try
            {
                IsBusy = true;
                // The flag is set before the dialog awaits, so a timeout during the question makes
                // CancelOrder pop one extra page. It is cleared both after the answer and in
                // finally.
                InEditProductQuestion = true;
                bool response = await DialogsComponent.Confirm("Si modificas el producto seleccionado\nes necesario iniciar el pedido nuevamente \n ¿Deseas continuar?", "Si", "No");
                InEditProductQuestion = false;
                if (!response) return;
                // The reset order is stored before returning to the root page, so the root page
                // can read the cleaned data from preferences.
                CleanOrder();
                await NavigationService.GoBackToRootAsync();
            }
            catch (Exception ex)
            {
                await DialogsComponent.Alert(ex.Message, "Aceptar");
            }
            finally
            {
                InEditProductQuestion = false;
                IsBusy = false;
            }
        }
        /// <summary>
        /// Builds a fresh order that keeps only Account and Product and resets date and time to
        /// their minimum values, product use to an empty description and quantity to 4. The order
        /// is serialized to JSON and saved under the ORDER_INFORMATION preference key, replacing
        /// whatever was stored there.
        /// </summary>
        private void CleanOrder()
        {
            OrderInformationModel model = new OrderInformationModel();
            model.Account = Order.Account;
            model.Date = DateTime.MinValue;
            model.Product = Order.Product;
            model.ProductUse = new global::Domain.Concreto.Models.Product.TypeUseResponseModel { Description = string.Empty };
            model.Quantity = 4;
            model.Time = TimeSpan.MinValue;
            string json = _jsonService.Serialize(model);
            _userPreferences.StoreStringValue(GlobalConfig.ORDER_INFORMATION, json);
        }
    }
}

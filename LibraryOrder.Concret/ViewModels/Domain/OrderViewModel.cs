/*
 * Backs an order form: it holds the draft order's fields, reacts when they change, opens selection
 * popups and checks the order before it is placed. Most setters return early on an equal value,
 * then call an On...Changed handler that may reset the time or call SaveOrder. SaveOrder
 * serializes MapToOrderInformation into user preferences unless IsEditing is set;
 * GetOrderInformation reads that draft back, and LoadOrder restores it with IsLoading set so the
 * guarded handlers do nothing. Popups receive navigation parameters, and their picks come back
 * through GetValues under matching keys. Available dates and hours come from the festive day
 * service, which takes a separate segmentation path when the contingency status is "1".
 */
#region

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Base.Dependencies.Preferences;
using Common.Shared.Classes.Helpers;
using Common.Shared.Classes.Resources;
using Common.Shared.Services;
using Constants.Base;
using Domain.Base.Services.PortalLogin;
using Domain.Concreto.Models;
using Domain.Concreto.Models.Order;
using Domain.Concreto.Models.Order.Contingency;
using Domain.Concreto.Models.Order.Festive;
using Domain.Concreto.Models.Product;
using Domain.Concreto.Services;
using Domain.Concreto.Services.Order;
using Domain.Concreto.Services.Product;
using LibraryShared.Classes.Helpers;
using LibraryShared.Resources.Messages;
using LibraryShared.Views.Controls.Dialogs;
using LibraryShared.Views.Controls.Loading;
using Prism.Commands;
using Prism.Navigation;
using ViewModelBase = LibraryShared.ViewModels.ViewModelBase;

#endregion

namespace LibraryOrder.Concret.ViewModels.Domain
{
    public class OrderViewModel : ViewModelBase
    {
        /// <summary>
        /// Pour method code, compared after trimming. GetPourMethods removes it from Pours, and
        /// OnBombChanged selects it when Bomb turns on, so the Bomb toggle is the only way to
        /// choose it.
        /// </summary>
        private const string MirelorBombPourID = "10";
        private readonly IFestiveDayService _festiveDayService;
        private readonly IJsonService _jsonService;

        private readonly IProductService _productService;

        private readonly IUserPreferencesDependency _userPreferences;
        private readonly IUpdateOrderService _updateOrderService;
        private readonly IUserPortalLoginService _userLoginService;
        private readonly IOrderService _orderService;
        private bool _isValidating;
        /// <summary>
        /// Product uses fetched once and shared by SelectProductUse and SetUsageByDescription; both
        /// use ??=, so the service is called again only while this is null.
        /// </summary>
        private List<TypeUseResponseModel> _productUses;
        /// <summary>
        /// Every pour method the order service returned, including the one Pours leaves out.
        /// OnBombChanged and SetPourMethodSelected search this list, so GetPourMethods must run
        /// first.
        /// </summary>
        private List<PourMethodModel> allPours;

        private string _address;
        private bool _adjusment;
        private string _adjustQuantity;
        private AccountModel _account;
        private bool _bomb;
        private string _code;
        private string _comments;
        private DateTime _currentDate;
        private DateTime _date;
        private string _interval;
        private bool _multiLine;
        private string _line;
        private string _orderNumber;
        private PourMethodModel _pourMethodSelected;
        private ProductResponseModel _product;
        private TypeUseResponseModel _productUse;
        private string _purchaseOrder;
        private double _quantity;
        private string _stringQuantity;
        private TimeSpan _time;
        private bool _needsAdjusment;
        private bool _needsInterval;

        public OrderViewModel(INavigationService navigationService) :
            base(navigationService)
        {
            // Services are resolved from the container, not passed in; only the navigation service
            // comes through the constructor.
            _festiveDayService = Container.Resolve<IFestiveDayService>();
            _jsonService = Container.Resolve<IJsonService>();
            _productService = Container.Resolve<IProductService>();
            _userPreferences = Container.Resolve<IUserPreferencesDependency>();
            _updateOrderService = Container.Resolve<IUpdateOrderService>();
            _userLoginService = Container.Resolve<IUserPortalLoginService>();
            _orderService = Container.Resolve<IOrderService>();
            // The placeholder has no PourMethodCode, so Validate rejects the order until a real
            // method is chosen, and MapToOrderInformation never sees a null selection at start.
            PourMethodSelected = new PourMethodModel { Description = "Seleccionar" };
        }

        public IList<string> Hours { get; set; }

        public bool IsLoading { get; set; }

        public IList<string> Minutes { get; set; }
        public Dictionary<int, List<string>> Schedule { get; set; }

        public bool IsEditing { get; set; }

        /// <summary>
        /// Cached contingency status. LoadTime and LoadDatesAvailables fetch it again unless its
        /// Status is already "1", so once "1" is seen it is kept.
        /// </summary>
        public ContingencyStateResponseModel IsInContingency { get; set; }

        /// <summary>
        /// The pour methods the user may pick from: allPours without the MirelorBombPourID entry.
        /// </summary>
        public List<PourMethodModel> Pours { get; set; }

        public string Address
        {
            get => _address;
            set
            {
                if (string.Equals(_address, value, StringComparison.Ordinal)) return;
                _address = value;
                OnPropertyChanged(nameof(Address));
            }
        }

        public bool Adjusment
        {
            get => _adjusment;
            set
            {
                if (_adjusment == value) return;
                _adjusment = value;
                // Raising a change for UnfocusedQuantityCommand makes bindings read that property
                // again, which builds a new command. The change handler runs before Adjusment's
                // own notification, so the view sees the recalculated AdjustQuantity first.
                OnPropertyChanged(nameof(UnfocusedQuantityCommand));
                OnAdjusmentChanged();
                OnPropertyChanged(nameof(Adjusment));
            }
        }

        public string AdjustQuantity
        {
            get => _adjustQuantity;
            set
            {
                if (string.Equals(_adjustQuantity, value, StringComparison.Ordinal)) return;
                _adjustQuantity = value;
                OnPropertyChanged(nameof(UnfocusedQuantityCommand));
                // Saves the draft unless IsLoading is set; the handler also runs when
                // OnAdjusmentChanged writes this property.
                OnAdjustQuantityChanged();
                OnPropertyChanged(nameof(AdjustQuantity));
            }
        }

        public AccountModel Account
        {
            get => _account;
            set
            {
                if (Equals(_account, value)) return;
                _account = value;
                OnPropertyChanged(nameof(UnfocusedQuantityCommand));
                OnPropertyChanged(nameof(Account));
            }
        }

        public bool Bomb
        {
            get => _bomb;
            set
            {
                if (_bomb == value) return;
                _bomb = value;
                OnPropertyChanged(nameof(UnfocusedQuantityCommand));
                OnBombChanged();
                OnPropertyChanged(nameof(Bomb));
            }
        }

        public string Code
        {
            get => _code;
            set
            {
                if (string.Equals(_code, value, StringComparison.Ordinal)) return;
                _code = value;
                OnPropertyChanged(nameof(Code));
            }
        }

        public string Comments
        {
            get => _comments;
            set
            {
                if (string.Equals(_comments, value, StringComparison.Ordinal)) return;
                _comments = value;
                OnPropertyChanged(nameof(Comments));
            }
        }

        public DateTime CurrentDate
        {
            get => _currentDate;
            set
            {
                if (DateTime.Equals(_currentDate, value)) return;
                _currentDate = value;
                OnPropertyChanged(nameof(CurrentDate));
            }
        }

        public DateTime Date
        {
            get => _date;
            set
            {
                if (DateTime.Equals(_date, value)) return;
                _date = value;
                OnPropertyChanged(nameof(UnfocusedQuantityCommand));
                OnDateChanged();
                OnPropertyChanged(nameof(Date));
            }
        }

        public string Interval
        {
            get => _interval;
            set
            {
                if (string.Equals(_interval, value, StringComparison.Ordinal)) return;
                _interval = value;
                OnPropertyChanged(nameof(UnfocusedQuantityCommand));
                OnIntervalChanged();
                OnPropertyChanged(nameof(Interval));
            }
        }

        public bool MultiLine
        {
            get => _multiLine;
            set
            {
                if (_multiLine == value) return;
                _multiLine = value;
                OnPropertyChanged(nameof(MultiLine));
            }
        }

        public string Line
        {
            get => _line;
            set
            {
                if (string.Equals(_line, value, StringComparison.Ordinal)) return;
                _line = value;
                OnPropertyChanged(nameof(Line));
            }
        }

        public string OrderNumber
        {
            get => _orderNumber;
            set
            {
                if (string.Equals(_orderNumber, value, StringComparison.Ordinal)) return;
                _orderNumber = value;
                OnPropertyChanged(nameof(OrderNumber));
            }
        }

        public PourMethodModel PourMethodSelected
        {
            get => _pourMethodSelected;
            set
            {
                if (Equals(_pourMethodSelected, value)) return;
                _pourMethodSelected = value;
                OnPropertyChanged(nameof(UnfocusedQuantityCommand));
                OnPropertyChanged(nameof(PourMethodSelected));
            }
        }
        
        public ProductResponseModel Product
        {
            get => _product;
            set
            {
                if (Equals(_product, value)) return;
                _product = value;
                OnPropertyChanged(nameof(UnfocusedQuantityCommand));
                OnPropertyChanged(nameof(Product));
            }
        }

        public TypeUseResponseModel ProductUse
        {
            get => _productUse;
            set
            {
                if (Equals(_productUse, value)) return;
                _productUse = value;
                OnPropertyChanged(nameof(UnfocusedQuantityCommand));
                OnProductUseChanged();
                OnPropertyChanged(nameof(ProductUse));
            }
        }

        public string PurchaseOrder
        {
            get => _purchaseOrder;
            set
            {
                if (string.Equals(_purchaseOrder, value, StringComparison.Ordinal)) return;
                _purchaseOrder = value;
                // Only logs the new number; unlike most fields, a purchase order change does not
                // call SaveOrder here.
                OnPurchaseOrderChanged();
                OnPropertyChanged(nameof(PurchaseOrder));
            }
        }

        public double Quantity
        {
            get => _quantity;
            set
            {
                // Exact comparison, so assigning the same parsed value does not raise a change.
                if (_quantity == value) return;
                _quantity = value;
                OnPropertyChanged(nameof(UnfocusedQuantityCommand));
                OnPropertyChanged(nameof(Quantity));
            }
        }

        public string StringQuantity
        {
            get => _stringQuantity;
            set
            {
                if (string.Equals(_stringQuantity, value, StringComparison.Ordinal)) return;
                _stringQuantity = value;
                // Quantity is derived from this text; writing Quantity directly does not update
                // StringQuantity.
                OnStringQuantityChanged();
                OnPropertyChanged(nameof(StringQuantity));
            }
        }

        public TimeSpan Time
        {
            get => _time;
            set
            {
                if (TimeSpan.Equals(_time, value)) return;
                _time = value;
                OnPropertyChanged(nameof(UnfocusedQuantityCommand));
                OnPropertyChanged(nameof(Time));
            }
        }

        public bool NeedsAdjusment
        {
            get => _needsAdjusment;
            set
            {
                if (_needsAdjusment == value) return;
                _needsAdjusment = value;
                OnPropertyChanged(nameof(UnfocusedQuantityCommand));
                OnPropertyChanged(nameof(NeedsAdjusment));
            }
        }

        public bool NeedsInterval
        {
            get => _needsInterval;
            set
            {
                if (_needsInterval == value) return;
                _needsInterval = value;
                OnPropertyChanged(nameof(UnfocusedQuantityCommand));
                OnNeedsIntervalChanged();
                OnPropertyChanged(nameof(NeedsInterval));
            }
        }

        /// <summary>
        /// Each read builds a new DelegateCommand, so a binding gets a fresh instance whenever it
        /// re-reads the property.
        /// </summary>
        public ICommand SelectPourMethodCommand => new DelegateCommand(() => SelectPourMethod());

        public ICommand SelectDateCommand => new DelegateCommand(async () => await SelectDate());

        public ICommand SelectProductCommand => new DelegateCommand(async () => await SelectProduct());

        public ICommand SelectProductUseCommand => new DelegateCommand(async () => await SelectProductUse());

        public ICommand SelectTimeCommand => new DelegateCommand(async () => await SelectTime());

        public ICommand UnfocusedQuantityCommand => new DelegateCommand(UnfocusedQuantity);

        public void OnPurchaseOrderChanged()
        {
            // Empty or null purchase orders are not logged.
            if (string.IsNullOrEmpty(PurchaseOrder))
                return;

            AppCenterAnalyticsHelper.RegisterEvent(TypeEvent.ORDER,
                string.Format(AppCenterLogMessage.ModifyOrderPoNumber, PurchaseOrder));
        }

        public void OnAdjusmentChanged()
        {
            // LoadOrder sets IsLoading, so restoring a draft neither recalculates nor saves here.
            if (IsLoading) return;

            // When Adjusment turns on, the suggested value replaces AdjustQuantity; when it is
            // off, AdjustQuantity is cleared below. UnfocusedQuantity calls this directly so the
            // suggestion follows a new quantity even when Adjusment itself did not change.
            if (Adjusment)
                CalculateAdjusment();

            AdjustQuantity = Adjusment ? AdjustQuantity : string.Empty;

            SaveOrder();
            AppCenterAnalyticsHelper.RegisterEvent(TypeEvent.ORDER,
                string.Format(AppCenterLogMessage.AdjusteRequiredSelectEvent, Adjusment));
        }

        public void OnStringQuantityChanged()
        {
            // Empty text, or text that is not a number in the current culture, counts as zero.
            double.TryParse(StringQuantity, out double quantity);
            Quantity = quantity;
        }

        private void CalculateAdjusment()
        {
            // Needs an account for its NumberLoad; without one, AdjustQuantity keeps its current
            // text.
            if (Account == null)
                return;

            var numberLoad = Convert.ToDecimal(Account.NumberLoad);

            // The quantity rounded up to whole loads, minus one load. With Quantity 20 and
            // NumberLoad 7: ceil(20/7)=3, minus 1 is 2, times 7 gives "14". With Quantity 14:
            // ceil(2)=2, minus 1 is 1, giving "7".
            AdjustQuantity =
                (((Math.Ceiling(Convert.ToDecimal(Quantity) / numberLoad) - decimal.One) * numberLoad))
                .ToString();
        }

        public async void OnProductUseChanged()
        {
            // The empty-description placeholder set by Init and by SetUsageByDescription on a miss
            // does not reset the time or load dates. There is no IsLoading guard here, so
            // LoadOrder also triggers a date load.
            if (ProductUse.Description == string.Empty) return;

            // This runs before the first await. In LoadOrder, ProductUse is therefore assigned
            // before Time, so the stored time wins over this reset.
            Time = TimeSpan.MinValue;
            await LoadDatesAvailables();
        }

        public void OnAdjustQuantityChanged()
        {
            if (IsLoading) return;

            SaveOrder();
        }

        public void OnBombChanged()
        {
            if (IsLoading) return;

            // Turning Bomb on selects the hidden MirelorBombPourID method from allPours. Turning
            // it off goes back to the code-less placeholder, which Validate rejects until the user
            // picks from Pours.
            PourMethodSelected = !Bomb
                ? new PourMethodModel { Description = "Seleccionar" }
                : allPours.First(pour => pour.PourMethodCode.Trim() == MirelorBombPourID);

            AppCenterAnalyticsHelper.RegisterEvent(TypeEvent.ORDER,
                string.Format(AppCenterLogMessage.BombRequiredSelectEvent, Bomb));

            // A pump change invalidates the chosen hour, so Validate requires a new time. Unlike
            // the other handlers, this one does not call SaveOrder.
            Time = TimeSpan.MinValue;
        }

        public void OnDateChanged()
        {
            if (IsLoading) return;
            // Init's DateTime.MinValue equals default, so the unselected state is ignored.
            if (Date == default) return;

            // While editing, the time is kept and nothing is saved. GetValues then carries the
            // time of day onto the new date.
            if (!IsEditing)
            {
                Time = TimeSpan.MinValue;
                SaveOrder();
            }
        }

        public void OnIntervalChanged()
        {
            if (IsLoading) return;

            SaveOrder();

            // Only whole-number intervals are logged; the value is still saved either way.
            if (int.TryParse(Interval, out var value)) AppCenterAnalyticsHelper.RegisterEvent(TypeEvent.ORDER,
                string.Format(AppCenterLogMessage.IntervalSelectEvent, value));
        }

        public void OnNeedsIntervalChanged()
        {
            if (IsLoading)
                return;

            // Only the switch to needing an interval acts; turning it off changes nothing here.
            if (!NeedsInterval)
                return;

            // Outside editing, any earlier interval is cleared so the user has to enter one for
            // the larger quantity.
            Interval = IsEditing ? Interval : string.Empty;
            SaveOrder();
        }

        /// <summary>
        /// Receives popup results by key. Properties are applied in a fixed order: pour method,
        /// account, product use (which reloads dates), date, product, then time. The draft is saved
        /// once at the end.
        /// </summary>
        public async void GetValues(INavigationParameters parameters)
        {
            if (parameters.TryGetValue("SelectedPourMethod", out PourMethodModel pourMethod)) PourMethodSelected = pourMethod;

            if (parameters.ContainsKey("SelectedAccount")) Account = parameters.GetValue<AccountModel>("SelectedAccount");

            if (parameters.ContainsKey("SelectedProductUse"))
            {
                ProductUse = parameters.GetValue<TypeUseResponseModel>("SelectedProductUse");
                AppCenterAnalyticsHelper.RegisterEvent(TypeEvent.ORDER,
                    string.Format(AppCenterLogMessage.TypeUseEvent, ProductUse.Code));
                await LoadDatesAvailables();
            }

            if (parameters.ContainsKey("SelectedDate"))
            {
                var date = parameters.GetValue<DateTime>("SelectedDate");
                // While editing with a chosen time, the picked day keeps that time of day. For
                // example, a picked day at 00:00 with Time 07:30 becomes that day at 07:30.
                // Otherwise the popup's value is used as is, and OnDateChanged resets Time.
                Date = IsEditing && Time != TimeSpan.MinValue
                    ? new DateTime(date.Year, date.Month, date.Day, Time.Hours, Time.Minutes, Time.Seconds)
                    : date;

                AppCenterAnalyticsHelper.RegisterEvent(TypeEvent.ORDER,
                    string.Format(AppCenterLogMessage.DateSelectEvent, Date.ToString()));
            }

            if (parameters.ContainsKey("SelectedProduct")) Product = parameters.GetValue<ProductResponseModel>("SelectedProduct");

            // Set last, so a time arriving together with a date is not lost to the reset in
            // OnDateChanged.
            if (parameters.ContainsKey("SelectedTime"))
            {
                Time = parameters.GetValue<TimeSpan>("SelectedTime");
                AppCenterAnalyticsHelper.RegisterEvent(TypeEvent.ORDER,
                    string.Format(AppCenterLogMessage.HourSelectEvent, Time.Hours));
            }

            SaveOrder();
        }

        private void UnfocusedQuantity()
        {
            // Account must be set. With LoadSize 7 and Quantity 15, Interval is kept and both
            // flags become true. With Quantity 5, Interval is cleared (unless editing), both flags
            // become false and Adjusment is forced off.
            Interval = Quantity > (double)Account.LoadSize || IsEditing ? Interval : string.Empty;
            NeedsAdjusment = Quantity > 14;
            NeedsInterval = Quantity > (double)Account.LoadSize;

            if (!NeedsAdjusment)
                Adjusment = NeedsAdjusment;

            // Called directly because the Adjusment setter does nothing when the value is
            // unchanged; this recomputes AdjustQuantity for the new quantity.
            OnAdjusmentChanged();
            SaveOrder();
            AppCenterAnalyticsHelper.RegisterEvent(TypeEvent.ORDER,
                string.Format(AppCenterLogMessage.QuantitySelectEvent, Quantity));
        }

        private void SelectPourMethod()
        {
            // IsBusy keeps a second tap from opening another popup while this one starts.
            if (IsBusy) return;

            if (Pours == null)
            {
                DialogsComponent.Alert("Error al consultar los metodos de vertido", "Aceptar");
                return;
            }

            IsBusy = true;

            // The popup is told to return its pick under "SelectedPourMethod", the key GetValues
            // reads.
            var parameters = new NavigationParameters
            {
                { "AccountList", Pours },
                { "CustomReturnParameter", "SelectedPourMethod" },
                { "ProjectTitle", "Elige el método de descargue" }
            };

            // The navigation task is discarded, so IsBusy is cleared as soon as navigation starts,
            // not when the popup closes.
            _ = NavigationService.NavigateAsync("SelectAccountPopupPage", parameters, true);

            IsBusy = false;
        }

        private async Task SelectDate()
        {
            if (IsBusy) return;

            IsBusy = true;
            // Only the dates the festive day service allows for this account are passed to the
            // date popup.
            var range = _festiveDayService.GetOrderDateRange(Account);
            var parameters = new NavigationParameters
            {
                { "Dates", range.EnabledDates }
            };
            await NavigationService.NavigateAsync("SelectDatePopupPage", parameters);

            IsBusy = false;
        }

        private async Task SelectProduct()
        {
            var parameters = new NavigationParameters
            {
                { "AccountCode", Account.ChildCode }
            };
            await NavigationService.NavigateAsync("SelectProductPopupPage", parameters, true);
        }

        private async Task SelectProductUse()
        {
            try
            {
                using (LoadingComponent.Show())
                {
                    // Loaded inside the loading overlay; any failure, including navigation, goes
                    // to ExceptionHelper instead of the caller.
                    _productUses ??= await _productService.GetProductCharacteristicsAsync();

                    var parameters = new NavigationParameters
                    {
                        { "AccountList", _productUses },
                        { "CustomReturnParameter", "SelectedProductUse" },
                        { "ProjectTitle", "¿PARA QUÉ USARÁS ESTE PRODUCTO?" }
                    };
                    await NavigationService.NavigateAsync("SelectAccountPopupPage", parameters, true);
                }
            }
            catch (Exception ex)
            {
                await ExceptionHelper.Handle(ex, this);
            }
        }

        private async Task SelectTime()
        {
            // Hours depend on the selected day, so no popup opens until a date is chosen.
            if (Date == default) return;

            await LoadTime();
            var parameters = new NavigationParameters
            {
                { "Hours", Hours },
                { "Schedule", Schedule},
                { "SelectedTime", Time }
            };
            await NavigationService.NavigateAsync("SelectTimePopupPage", parameters);
        }

        /// <summary>
        /// Loads the hours for Date into Hours and Schedule, then saves the draft. In the status
        /// "1" path it first posts a segmentation request for the account's city and zone;
        /// reloadContingencyDates is passed straight to that call.
        /// </summary>
        private async Task LoadTime(bool reloadContingencyDates = false)
        {
            try
            {
                using (LoadingComponent.Show())
                {
                    // Status is fetched only when not editing and not already "1"; while editing,
                    // the cached status from the loaded order is used.
                    if (!IsEditing && (IsInContingency == null || IsInContingency.Status != "1"))
                        IsInContingency = await _updateOrderService.GetContingencyStatus();

                    if (IsInContingency?.Status == "1")
                    {
                        var requestSegmentation = GetRequestSegmentation();
                        requestSegmentation.City = Account.City;
                        requestSegmentation.Zone = Account.Zone;
                        await _festiveDayService.GetPostSegmentation(requestSegmentation, reloadContingencyDates);
                    }

                    await GetHoursMinutes(Date);
                    SaveOrder();
                }
            }
            catch (Exception ex)
            {
                await ExceptionHelper.Handle(ex, this);
            }
        }

        /// <summary>
        /// Replaces Hours and Schedule with new collections, so a day with no slots leaves both
        /// empty.
        /// </summary>
        private async Task GetHoursMinutes(DateTime dateSelected)
        {
            Hours = new List<string>();
            Schedule = new Dictionary<int, List<string>>();

            ResponseAvailableDateModel day;

            // Uses the hour list already held by the festive day service when there is one,
            // matching on the calendar date only. Otherwise it asks for hour lists for Date and
            // takes the first day returned.
            if (_festiveDayService.ListHour != null)
            {
                day = _festiveDayService.ListHour.Find(date => date.Date.Date == dateSelected.Date);
            }
            else
            {
                var requestSegmentation = new RequestSegmentacionModel
                {
                    ClientCode = Account.ClientCode,
                    CurrentClientDate = Date.ToString("ddd MMM dd yyyy", new CultureInfo("en-US")),
                    JobCode = Account.ChildCode,
                    ProductCode = Product.Code,
                    PumpCheck = Bomb,
                    UsageCode = ProductUse.Code,
                    FutureDays = new RequestFutureDaysModel()
                };

                var days = await _festiveDayService.GetHourLists(requestSegmentation);
                day = days.FirstOrDefault();
            }

            // Only hours that have at least one entry are offered. Each kept key appears in Hours
            // as text and in Schedule with its entries. A missing day, or missing hours, adds
            // nothing.
            foreach (var property in day?.Hours?.GetSchedule().Cast<KeyValuePair<int, List<string>>>().Where(property => property.Value.Count > 0) ?? Enumerable.Empty<KeyValuePair<int, List<string>>>())
            {
                Hours.Add(property.Key.ToString());
                Schedule.Add(property.Key, property.Value);
            }
        }

        public async Task<TypeUseResponseModel> SetUsageByDescription(string usageCode)
        {
            _productUses ??= await _productService.GetProductCharacteristicsAsync();

            // Matches by description, despite the parameter name. A miss returns the
            // empty-description placeholder rather than null, which OnProductUseChanged and
            // Validate treat as not selected.
            return _productUses?.Find(x => x.Description == usageCode) ?? new TypeUseResponseModel { Description = string.Empty };
        }

        /// <summary>
        /// Throws an Exception whose message is shown to the user, for the first rule that fails
        /// and in this order. It saves the draft only when every check passes.
        /// </summary>
        public async Task Validate(bool needPurchaseOrder = false)
        {
            if (Account == null)
                throw new Exception("Selecciona el proyecto.");

            if (Date == default)
                throw new Exception("Selecciona una fecha.");

            if (Time == TimeSpan.MinValue)
                throw new Exception("Seleccionala hora");

            // The lower bound depends on the chosen day; only the start of the range is checked.
            var rangeTime = _festiveDayService.GetOrderTimeRange(Date);

            if (Time < rangeTime.InitTime)
                throw new Exception("Debe seleccionar una fecha mínimo 18 horas posteriores a la fecha actual");

            if (ProductUse == null || ProductUse.Description == string.Empty)
                throw new Exception("Selecciona el uso del producto.");

            // Rewrites both '.' and ',' in the formatted quantity as the UI culture's decimal
            // separator before parsing it back, so the value parses the same way in either
            // notation.
            var decimalSeparator = CultureInfo.CurrentUICulture.NumberFormat.NumberDecimalSeparator;

            var quantity = Convert.ToDouble(Quantity.ToString()
                .Replace(".", decimalSeparator)
                .Replace(",", decimalSeparator));

            _isValidating = true;
            Quantity = quantity;
            _isValidating = false;

            if (Quantity < 2d)
                throw new Exception(OrderPlaceMessages.REQUIRED_MIN_QUANTITY);

            // A second trip or a quantity of 14 or more requires an interval of at least 30
            // minutes and a dispatch that fits in the day. With LoadSize 7, Quantity 8 already
            // needs one.
            if (Quantity > (double)Account.LoadSize || Quantity >= 14)
            {
                var intervalValue = 0.0;
                if (!double.TryParse(Interval, out intervalValue) || intervalValue < 30d)
                    throw new Exception(string.Format("El intervalo es de mínimo {0} minutos", 30d));

                ValidateTimeDispatch();
            }

            if (string.IsNullOrEmpty(PourMethodSelected.PourMethodCode))
                throw new Exception("Seleccione el método de descargue");

            if (Adjusment)
            {
                if (string.IsNullOrEmpty(AdjustQuantity))
                    throw new Exception("Ingrese el valor del ajuste");

                // Any decimal text is accepted; its size is not compared with the quantity.
                var isValidAdjustQuantity = decimal.TryParse(AdjustQuantity, out _);

                if (!isValidAdjustQuantity)
                    throw new Exception("El valor del ajuste no es valido");
            }

            // Purchase order is required only when the caller asks for it.
            if (needPurchaseOrder && string.IsNullOrEmpty(PurchaseOrder))
                throw new Exception("Ingrese la orden de compra.");

            SaveOrder();
        }

        public OrderInformationModel MapToOrderInformation()
        {
            // Snapshot used both for the saved draft and by callers; Address comes from the
            // account's job address, not from the Address property.
            return new OrderInformationModel
            {
                IsInContingency = IsInContingency,
                Address = Account?.JobAddress,
                Account = Account,
                Adjusment = Adjusment,
                AdjustQuantity = AdjustQuantity,
                Bomb = Bomb,
                Date = Date,
                Hours = Hours,
                Interval = Interval,
                Minutes = Minutes,
                NeedsAdjusment = NeedsAdjusment,
                NeedsInterval = NeedsInterval,
                OneTrip = Account != null && Quantity <= (double)Account.LoadSize,
                Product = Product,
                ProductUse = ProductUse,
                Quantity = Quantity,
                Schedule = Schedule,
                Time = Time,
                PourMehotd = PourMethodSelected
            };
        }

        private void SaveOrder()
        {
            // While editing an existing order the draft in preferences is left untouched.
            if (IsEditing) return;

            var information = MapToOrderInformation();
            var serialize = _jsonService.Serialize(information);
            _userPreferences.StoreStringValue(GlobalConfig.ORDER_INFORMATION, serialize);
        }

        public OrderInformationModel GetOrderInformation()
        {
            var storedOrder = _userPreferences.GetStoredStringValue(GlobalConfig.ORDER_INFORMATION);

            // Returns null when no draft has been stored, so callers must check before passing it
            // to LoadOrder.
            return string.IsNullOrEmpty(storedOrder)
                ? null
                : _jsonService.Deserialize<OrderInformationModel>(storedOrder);
        }

        public async Task Init()
        {
            // Setting the text drives Quantity to 2 through OnStringQuantityChanged, the minimum
            // Validate accepts.
            StringQuantity = 2d.ToString(CultureInfo.CurrentCulture);
            // Sentinels for "not chosen": Validate and SelectTime test Date against default and
            // Time against MinValue.
            Date = DateTime.MinValue;
            Time = TimeSpan.MinValue;

            // Placeholder product use; its empty description keeps OnProductUseChanged from
            // loading dates.
            ProductUse = new TypeUseResponseModel { Description = string.Empty };

            try
            {
                using (LoadingComponent.Show())
                {
                    await GetPourMethods();
                }

            }
            catch (Exception ex)
            {
                ExceptionHelper.Handle(ex, this);
            }
        }

        public async Task GetPourMethods()
        {
            allPours = await _orderService.GetPourMethods();
            // Codes are trimmed before comparison, so padding in the service data does not stop
            // the MirelorBombPourID entry from being filtered out.
            Pours = allPours.Where(pour => pour.PourMethodCode.Trim() != MirelorBombPourID).ToList();
        }

        public void SetPourMethodSelected(string pourMethodID)
        {
            if (string.IsNullOrEmpty(pourMethodID))
                return;

            // Matches against allPours with both codes trimmed. An empty or null code leaves the
            // selection as it is, but a code with no match sets the selection to null.
            PourMethodSelected = allPours.FirstOrDefault(pour => pour.PourMethodCode.Trim() == pourMethodID.Trim());
        }

        /// <summary>
        /// Restores a stored order. IsLoading makes the guarded handlers return, so no saves, time
        /// resets or recalculations happen while fields are copied. ProductUse has no such guard
        /// and must stay before Time.
        /// </summary>
        public void LoadOrder(OrderInformationModel order)
        {
            IsLoading = true;

            Account = order.Account;
            Adjusment = order.Adjusment;
            AdjustQuantity = order.AdjustQuantity;
            Bomb = order.Bomb;
            Date = order.Date;
            Hours = order.Hours;
            Interval = order.Interval;
            Minutes = order.Minutes;
            NeedsAdjusment = order.NeedsAdjusment;
            NeedsInterval = order.NeedsInterval;
            Product = order.Product;
            ProductUse = order.ProductUse;
            // Written through StringQuantity, so Quantity is re-parsed from the current culture's
            // text, the same culture ToString used.
            StringQuantity = order.Quantity.ToString();
            Schedule = order.Schedule;
            Time = order.Time;
            // The pour method is matched by code against the freshly loaded list instead of taking
            // the stored object.
            SetPourMethodSelected(order.PourMehotd?.PourMethodCode);

            IsLoading = false;
        }

        private void ValidateTimeDispatch()
        {
            // No interval means no dispatch check.
            if (string.IsNullOrEmpty(Interval))
                return;

            try
            {
                // Whole trucks, plus one for the remainder below.
                var numberTruck = Math.Floor(Convert.ToDecimal(Quantity) / Account.LoadSize);

                var remainder = Convert.ToDecimal(Quantity) % Account.LoadSize;

                if (remainder > decimal.Zero)
                    numberTruck++;

                // intervalTotal is decimal minutes for all trucks, so intervalHours can be
                // fractional.
                var intervalTotal =
                    numberTruck * Convert.ToInt32(Interval);

                var intervalHours = intervalTotal / 60;

                var hourWorkOrder = Time.Hours;

                // The cast below truncates. With Quantity 20 and LoadSize 7 there are 3 trucks. At
                // 45 minutes that is 135 minutes, or 2.25 hours; starting at hour 22 gives 24.25,
                // truncated to 24, which passes. At 60 minutes it gives 25, which throws.
                var estimatedFinishTime = intervalHours + Convert.ToInt32(hourWorkOrder);

                if ((int)estimatedFinishTime > 24)
                    throw new ArgumentException("El alto volumen de concreto solicitado y los intervalos de camiones que elegiste no nos permiten terminar el descargue en el día seleccionado. Por favor comunícate con nuestro centro de programación para realizar los ajustes correspondientes.");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Requests the available dates for the current account, product, product use and pump
        /// choice. In status "1" it posts segmentation with the account's city and zone; otherwise
        /// it asks for festive days. Failures are handled by ExceptionHelper and not rethrown.
        /// </summary>
        public async Task LoadDatesAvailables()
        {
            try
            {
                using (LoadingComponent.Show())
                {
                    var requestSegmentation = GetRequestSegmentation();
                    // Unlike LoadTime, this refetches the status while editing too, unless it is
                    // already "1".
                    if (IsInContingency == null || IsInContingency.Status != "1")
                    {
                        IsInContingency = await _updateOrderService.GetContingencyStatus();
                    }
                    if (IsInContingency.Status == "1")
                    {
                        requestSegmentation.City = Account.City;
                        requestSegmentation.Zone = Account.Zone;
                        await _festiveDayService.GetPostSegmentation(requestSegmentation);
                    }
                    else
                    {
                        await _festiveDayService.GetFestiveDay(requestSegmentation);
                    }
                }
            }
            catch (Exception ex)
            {
                await ExceptionHelper.Handle(ex, this);
            }
        }

        /// <summary>
        /// Account, Product and ProductUse must be set, and Account.FutureDays must have a value,
        /// since .Value is read. CurrentClientDate is the local time in the sortable "s" format;
        /// City and Zone are left for callers to fill in.
        /// </summary>
        public RequestSegmentacionModel GetRequestSegmentation()
        {
            return new RequestSegmentacionModel
            {
                ClientCode = Account.ClientCode,
                CurrentClientDate = DateTime.Now.ToString("s"),
                JobCode = Account.ChildCode,
                ProductCode = Product.Code,
                PumpCheck = Bomb,
                UsageCode = ProductUse.Code,
                FutureDays = new RequestFutureDaysModel
                {
                    ExpirationDate = Account.ExpirationDate,
                    FutureDays = (int?)Account.FutureDays.Value
                },
            };
        }
    }
}

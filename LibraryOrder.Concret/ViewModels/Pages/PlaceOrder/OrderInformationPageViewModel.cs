/*
 * Collects and checks the details of a new or edited order, then fetches delivery options for it
 * before moving on to date selection. Initialize fills the shared OrderViewModel, either from an
 * order passed in or from the navigation parameters, and back navigation reloads the parameters.
 * When the user validates, the contingency status decides the path. Under contingency, the option
 * set is built locally from the order. Otherwise a store-order request goes to the update service.
 * Either result is passed with the mapped order to SelectDatePage.
 */
using Common.Base.Dependencies.Preferences;
using Domain.Concreto.Models.Order;
using Domain.Concreto.Services.Order;
using LibraryOrder.Concret.ViewModels.Domain;
using LibraryShared.Classes.Dependencies;
using LibraryShared.Enums;
using LibraryShared.ViewModels;
using Prism.Commands;
using Prism.Navigation;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Shared.Classes.Helpers;
using Common.Shared.Classes.Resources;

namespace LibraryOrder.Concret.ViewModels.Pages.PlaceOrder
{
    public class OrderInformationPageViewModel : ViewModelBase
    {
        #region Parameters

        private IFirebaseDependency _firebase;
        private readonly IUpdateOrderService _updateOrderService;
        private readonly IUserPreferencesDependency _userPreferences;

        #endregion

        #region Command

        /// <summary>
        /// A new DelegateCommand is created on every read of the property. The IsBusy check in
        /// ValidateOrderInformation is what stops repeated taps from running overlapping
        /// validations.
        /// </summary>
        public ICommand ValidateOrderInformationCommand => new DelegateCommand(async () => await ValidateOrderInformation());

        #endregion

        #region Properties

        private OrderViewModel _order;
        public OrderViewModel Order
        {
            get => _order;
            set
            {
                // Change notification is raised only when the instance actually changes.
                if (Equals(_order, value)) return;
                _order = value;
                OnPropertyChanged();
            }
        }

        #endregion

        public OrderInformationPageViewModel(INavigationService navigationService, IUserPreferencesDependency userPreferences, IFirebaseDependency firebase, IUpdateOrderService updateOrderService) : base(navigationService)
        {
            _firebase = firebase;
            _updateOrderService = updateOrderService;
            _userPreferences = userPreferences;
            // Order is created here so the later calls to Init, LoadOrder and GetValues always
            // have an instance to work on.
            Order = new OrderViewModel(navigationService);
        }

        public override async void Initialize(INavigationParameters parameters)
        {
            base.Initialize(parameters);

            // Initialize is async void, so exceptions from OnLoad are not returned to the
            // navigation caller.
            await OnLoad(parameters);
        }

        private async Task OnLoad(INavigationParameters parameters)
        {
            // Init runs before any values are applied, so the loaded or passed-in data is set on
            // an initialised view model.
            await Order.Init();

            // An "OrderInformation" parameter loads that existing order. Without it, the order is
            // filled from the individual parameters, and only this path sends the analytics event.
            if (parameters.ContainsKey("OrderInformation"))
            {
                var order = parameters.GetValue<global::Domain.Concreto.Models.Order.OrderInformationModel>("OrderInformation");
                Order.LoadOrder(order);
            }
            else
            {
                Order.GetValues(parameters);

                _firebase.SendEvent("Pedidos Concreto", "Información Pedido Concreto");
            }
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            var mode = parameters.GetNavigationMode();
            // Returning from a later page brings its parameters back into the order. Forward
            // navigation is left to Initialize.
            if (mode == NavigationMode.Back) Order.GetValues(parameters);

            base.OnNavigatedTo(parameters);
        }

        #region Methods

        private async Task ValidateOrderInformation()
        {
            if (IsBusy) return;
            try
            {

                IsBusy = true;

                // Any validation failure throws here and ends as an alert in the catch block,
                // before the loading indicator appears.
                await Order.Validate();

                var response = new WebOrderModel();
                using (LoadingComponent.Show())
                {
                    // A status of "1" is kept on the order and not fetched again. Any other
                    // status, or none, is refreshed from the service on every validation.
                    if (Order.IsInContingency == null ||
                        Order.IsInContingency.Status != "1")
                    {
                        Order.IsInContingency = await _updateOrderService.GetContingencyStatus();
                    }

                    if (Order.IsInContingency.Status == "1")
                    {
                        response = CreateContingencyDisponibility();
                    }
                    else
                    {
                        var request = CreateNewStoreOrder();
                        response = await _updateOrderService.GetDisponibilityAsycn(request);
                    }

                    // The exception message is shown to the user by the catch block below. The
                    // using block closes the loading indicator first.
                    if (response == null)
                        throw new Exception("Error en la respuesta a su solicitud por favor intente más tarde");
                }

                var parameters = new NavigationParameters();
                var order = Order.MapToOrderInformation();
                parameters.Add("Order", order);
                parameters.Add("WebOrder", response);


                await NavigationService.NavigateAsync("SelectDatePage", parameters);
                // The analytics event is recorded only after the navigation call returns without
                // throwing.
                AppCenterAnalyticsHelper.RegisterEvent(TypeEvent.Action, String.Format(AppCenterLogMessage.SelectedContinue, "Programación"));

            }
            catch (Exception ex)
            {
                await DialogsComponent.Alert(ex.Message, "Aceptar");
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Builds an availability response locally, with no service call. It has one option for the
        /// chosen day, and one load holds the whole quantity. No plant code or token is set.
        /// </summary>
        private WebOrderModel CreateContingencyDisponibility()
        {
            return new WebOrderModel()
            {
                CreditStatus = "0",
                CustCode = Order.Account.ClientCode,
                MaxLoadSize = (int)Order.Account.LoadSize,
                PlantCode = "",
                ProjAddr = Order.Account.JobAddress,
                ProdCode = Order.Account.ChildCode,
                Token = string.Empty,
                TokenExprTime = 180,
                OptionDayOne = new OptionGroupModel()
                {
                    WaitingPlant = true,
                    WaitingPlantMessage = string.Empty,
                    OptionList = new List<OptionModel>()
                    {
                        new OptionModel()
                        {
                                // This path formats the date year-first, while CreateNewStoreOrder
                                // sends it day-first.
                                Date = Order.Date.ToString("yyyy-MM-dd"),
                                EnabledConfirm = true,
                                EnabledPO = true,
                                OptionId = 1,
                                Message = "C01",
                                OrderCode = 0,
                                Price = 0M,
                                Type = (int)OptionEnum.TuOpcion,
                                Duration = string.Empty,
                                EndTimeString = string.Empty,
                                Quantity = Order.Quantity,
                                Spacing = "0",
                                StartTimeString = (Order.Date+ Order.Time).ToString("HH:mm"),
                                LoadList = new List<LoadModel>()
                                {
                                  new LoadModel()
                                  {
                                      // The start time and the load's time at the job both come
                                      // from Date plus Time, written as "HH:mm". A Time of 14:30
                                      // on a midnight Date gives "14:30".
                                      Interval = "0",
                                      LoadSize = Order.Quantity.ToString(),
                                      MixerCode = "1",
                                      TimeAtJob = (Order.Date+Order.Time).ToString("HH:mm")
                                  }  
                                },
                        }
                    }
                }
            };
        }

        /// <summary>
        /// Builds the request that the update service uses to compute availability when not in
        /// contingency.
        /// </summary>
        private StoreOrderModel CreateNewStoreOrder()
        {
            var requiredOrder = new StoreOrderModel();

            requiredOrder.AdjustQuantity = Order.AdjustQuantity;
            requiredOrder.Date = Order.Date.ToString("dd-MM-yyyy");
            // "s" is the sortable ISO form, so the deadline is one day after Date, with its time
            // of day kept.
            requiredOrder.MaxDate = Order.Date.AddDays(1).ToString("s");
            requiredOrder.SelectDelivery =
                $"{Order.Date + Order.Time:HH:mm}";
            requiredOrder.ProductId = Order.Product.Code;
            requiredOrder.ProjectId = Order.Account.ChildCode;
            // Invariant culture with two decimals makes 7.5 become "7.50" on any device locale,
            // never "7,50".
            requiredOrder.Quantity = Order.Quantity.ToString("0.00", CultureInfo.InvariantCulture);
            requiredOrder.RequireAdjust = Order.Adjusment;
            requiredOrder.SelectedSpacing = Order.Interval;
            requiredOrder.SelectCode = Order.ProductUse.Code;
            requiredOrder.UseBomb = Order.Bomb;
            requiredOrder.DateAndHours = Order.GetRequestSegmentation();
            requiredOrder.UniqueTrip = Order.GetOrderInformation().OneTrip;
            // The code is trimmed only when present. A null code stays null, but
            // PourMethodSelected itself must be set.
            requiredOrder.SelectedPourMethod = Order.PourMethodSelected.PourMethodCode?.Trim();

            return requiredOrder;
        }


        /// <summary>
        /// Puts each message description on its own line and throws them as one exception, whose
        /// text becomes the alert message.
        /// </summary>
        private void ThrowMessageError(List<AlternativasMessageModel> messages)
        {
            var messageBuilder = new StringBuilder();

            foreach (var message in messages)
                messageBuilder.AppendLine(message.Description);

            throw new Exception(messageBuilder.ToString());
        }
        #endregion
    }
}

/*
 * Shows the confirmation screen after an order is placed and offers two follow-ups. Initialize
 * copies the order, delivery date, price and contingency flag out of the "CompletedOrder"
 * navigation parameter and sends an analytics event. The page then binds to those properties. The
 * embedded rating control asks for its survey request through the GetRatingRequest callback, which
 * reads Order and OrderCode, so it depends on Initialize having run with that parameter first.
 * Both commands publish an aggregator event before navigating back, so listeners elsewhere learn
 * which follow-up the user chose.
 */
using Constants.Base;
using Domain.Base.Models.Order;
using Domain.Concreto.Models.Order;
using Infraestructure.Base.Entities;
using Infraestructure.Base.Repositories.Data;
using Infraestructure.Base.Repositories.WS;
using LibraryShared.Classes.Dependencies;
using LibraryShared.ViewModels;
using LibraryShared.ViewModels.CustomViews;
using LibraryShared.ViewModels.Partials;
using Prism.Commands;
using Prism.Events;
using Prism.Navigation;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace LibraryOrder.Concret.ViewModels.Pages.PlaceOrder
{
    public class CompletedOrderPageViewModel : ViewModelBase
    {
        private readonly IFirebaseDependency _firebase;
        private readonly IEventAggregator _eventAggregator;
        private readonly IScoreExperienceRepository _scoreExperienceRepository;
        private readonly Base.Infraestructure.Repositories.Data.ITokenRepository _tokenRepository;
        private readonly IUserRepository _userRepository;

        #region --- Public properties ---
        public OrderInformationModel Order { get; set; }
        public CustomRatingContentViewModel RatingBinding { get; set; }
        public bool Bomb { get; set; }
        public DateTime Date { get; set; }
        public bool IsWaitingPlant { get; set; }
        public string Message { get; set; }
        public NavTitleSharedViewModel NavTitleContext { get; set; }
        public string OrderCode { get; set; }
        public decimal Price { get; set; }
        public ConfirmResponseModel Response { get; set; }
        /// <summary>
        /// Set only from the navigation parameter; true switches OrderNumberTitle to the pre-order
        /// label.
        /// </summary>
        public bool IsInContingency { get; private set; }
        public string OrderNumberTitle { get; private set; }
        #endregion

        #region --- Commands ---
        public ICommand NewOrderCommand => new DelegateCommand(async () => await NewOrder());
        public ICommand ViewOrdersCommand => new DelegateCommand(async () => await ViewOrders());
        #endregion

        #region --- Constructors ---
        public CompletedOrderPageViewModel(INavigationService navigationService,
            IScoreExperienceRepository scoreExperienceRepository,
            NavTitleSharedViewModel navContext,
            IFirebaseDependency firebase,
            IUserRepository userRepository,
            Base.Infraestructure.Repositories.Data.ITokenRepository tokenRepository,
            IEventAggregator eventAggregator) : base(navigationService)
        {
            _firebase = firebase;
            _eventAggregator = eventAggregator;
            _scoreExperienceRepository = scoreExperienceRepository;
            _tokenRepository = tokenRepository;
            _userRepository = userRepository;
            NavTitleContext = navContext;

            // The token is read once here, when the view model is created, rather than each time a
            // rating is sent.
            RatingBinding = new CustomRatingContentViewModel(scoreExperienceRepository)
            {
                Token = _tokenRepository.GetTokenConcreto(),
                BaseUrl = "https://api.ordering.example/",
                Endpoint = "col/concrete/general//api/QualtricsMakeOrder/QualtricsExperience"
            };
            // The control calls this handler whenever it needs the survey request, so the order
            // and user data stay in this view model instead of being copied into the control.
            RatingBinding.GetRatingRequest += RatingBinding_GetRatingRequest;
        }

        /// <summary>
        /// Builds the request from the current user and from the order received in Initialize.
        /// Order.Account must be non-null here, otherwise this throws. Subsegment and phone are
        /// sent as empty strings, not null.
        /// </summary>
        private void RatingBinding_GetRatingRequest(out ScoreRequestModel requestModel)
        {
            UserEntity user = _userRepository.GetCurrentUser();
            requestModel = new ScoreRequestModel
            {
                Data = new ScoreDateModel
                {
                    ChildCode = this.Order.Account.ChildCode.Trim(),
                    Email = user.Email,
                    Interaction = "TPA",
                    Commerce = "INDUSTRIAL",
                    Nit = user.Nit,
                    OrderNumber = this.OrderCode,
                    Source = "CONAPP",
                    SubSegment = string.Empty,
                    Phone = string.Empty
                },
                SurveyId = GlobalConfig.SCHEDULE_CODE_CONCRETO
            };
        }
        #endregion

        #region --- Overrides ---
        public override void Initialize(INavigationParameters parameters)
        {
            // Without the "CompletedOrder" key every displayed property keeps its default value,
            // but the analytics event below still fires.
            if (parameters.ContainsKey("CompletedOrder"))
            {
                var completedOrder = parameters.GetValue<LibraryShared.Concret.Classes.Models.CompletedOrderModel>("CompletedOrder");

                // DeliveryDate is read as year, month and day separated by hyphens. Fewer than
                // three parts throws IndexOutOfRangeException, a non-numeric part throws
                // FormatException, and an impossible month or day makes the DateTime constructor
                // throw.
                var dateParts = completedOrder.DeliveryDate.Split('-');
                Date = new DateTime(Convert.ToInt16(dateParts[0]),
                    Convert.ToInt16(dateParts[1]),
                    Convert.ToInt16(dateParts[2]));
                Bomb = completedOrder.Bomb;
                IsWaitingPlant = completedOrder.IsWaitingPlant;
                Message = "¡El pedido ha sido creado exitosamente! Un profesional de programación se pondrá en contacto contigo.";
                Order = completedOrder.Order;
                OrderCode = completedOrder.OrderCode;
                Price = completedOrder.Price;
                Response = completedOrder.Response;
                IsInContingency = completedOrder.IsInContingency;
                // Contingency orders get the pre-order label instead of the order-number label.
                OrderNumberTitle = IsInContingency ? "NUMERO DE PRE-ORDEN" : "NÚMERO DE PEDIDO";
            }

            base.Initialize(parameters);

            // Sent on every initialization, whether or not the parameter was present.
            _firebase.SendEvent("Pedidos Concreto", "Pedido completado Concreto");
        }
        #endregion

        #region --- Private Methods ---
        /// <summary>
        /// IsBusy makes a second tap do nothing while the first is still publishing or navigating.
        /// The event is published before going back, so subscribers receive it before navigation
        /// starts. Any failure is shown as an alert, and the finally block always clears IsBusy.
        /// </summary>
        private async Task NewOrder()
        {
            if (IsBusy) return;

            try
            {
                IsBusy = true;

                _eventAggregator.GetEvent<LibraryShared.Classes.Events.NewOrderEvent>().Publish();
                await NavigationService.GoBackAsync(null, true, true);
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
        /// Publishes ViewOrdersEvent with an empty-string payload and then navigates back. IsBusy
        /// is cleared only after navigation completes, so taps made in between are ignored.
        /// </summary>
        private async Task ViewOrders()
        {
            if (IsBusy) return;

            IsBusy = true;
            _eventAggregator.GetEvent<LibraryShared.Classes.Events.ViewOrdersEvent>().Publish(string.Empty);
            await NavigationService.GoBackAsync(null, true, true);
            IsBusy = false;
        }
        #endregion
    }
}

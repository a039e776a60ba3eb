/*
 * View model for the page shown after an order has been edited. Initialize takes the edited order
 * and its new code from the navigation parameters and sends an event through the injected firebase
 * dependency. The two commands each publish an event-aggregator message and then close this page
 * by navigating back modally.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Domain.Concreto.Models.Order;
using LibraryShared.Classes.Dependencies;
using LibraryShared.Classes.Events;
using LibraryShared.ViewModels;
using LibraryShared.ViewModels.Partials;
using Prism.Commands;
using Prism.Events;
using Prism.Navigation;

namespace LibraryOrder.Concret.ViewModels.Pages.PlaceOrder
{
    public class EditedOrderPageViewModel : ViewModelBase
    {
        private readonly IFirebaseDependency _firebase;
        private readonly IEventAggregator _eventAggregator;

        #region -- Public properties --
        private NavTitleSharedViewModel _navTitleContext;
        public NavTitleSharedViewModel NavTitleContext
        {
            get => _navTitleContext;
            set
            {
                // Assigning an equal value returns early, so bindings get no redundant change
                // notification.
                if (Equals(_navTitleContext, value)) return;
                _navTitleContext = value;
                OnPropertyChanged();
            }
        }

        private global::Domain.Concreto.Models.Order.OrderInformationModel _order;
        public global::Domain.Concreto.Models.Order.OrderInformationModel Order
        {
            get => _order;
            set
            {
                if (Equals(_order, value)) return;
                _order = value;
                OnPropertyChanged();
            }
        }

        private string _orderCode;
        public string OrderCode
        {
            get => _orderCode;
            set
            {
                // Ordinal comparison, so two null codes count as equal and raise no notification.
                if (string.Equals(_orderCode, value, StringComparison.Ordinal)) return;
                _orderCode = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Each read of this property builds a new DelegateCommand instance.
        /// </summary>
        public ICommand NewOrderCommand => new DelegateCommand(async () => await NewOrder());

        public ICommand ViewOrdersCommand => new DelegateCommand(async () => await ViewOrders());

        #endregion

        #region -- Constructors --
        public EditedOrderPageViewModel(
            INavigationService navigationService,
            NavTitleSharedViewModel navContext,
            IFirebaseDependency firebase,
            IEventAggregator eventAggregator)
            : base(navigationService)
        {
            _firebase = firebase;
            _eventAggregator = eventAggregator;
            NavTitleContext = navContext;
        }
        #endregion

        #region -- Overrides methods --
        public override void Initialize(INavigationParameters parameters)
        {
            // Order is only replaced when the key is present; otherwise it keeps its previous
            // value.
            if (parameters.ContainsKey("EditedOrder"))
            {
                Order = parameters.GetValue<OrderInformationModel>("EditedOrder");
            }

            OrderCode = parameters.GetValue<string>("NewOrderCode");

            // The base Initialize runs only after Order and OrderCode are set.
            base.Initialize(parameters);

            _firebase.SendEvent("Consulta pedidos Concreto", "Modificar pedido completado concreto");
        }
        #endregion

        #region -- Private helpers --
        private async Task NewOrder()
        {
            // Publishing happens before the back navigation, so subscribers handle the event while
            // this page is still open.
            _eventAggregator.GetEvent<NewOrderEvent>().Publish();

            // No parameters are passed back; the true arguments request modal and animated back
            // navigation.
            await NavigationService.GoBackAsync(null, true, true);
        }

        private async Task ViewOrders()
        {
            // The event carries an empty string as its payload.
            _eventAggregator.GetEvent<ViewOrdersEvent>().Publish("");

            await NavigationService.GoBackAsync(null, true, true);
        }
        #endregion
    }
}

using LibraryShared.Classes.Events;
using LibraryShared.Concret.ViewModels.Partials;
using LibraryShared.ViewModels;
using Prism.Commands;
using Prism.Events;
using Prism.Navigation;

namespace LibraryBase.Concret.ViewModels
{
    /// <summary>
    /// Inicio del módulo de concreto: las entradas a sus pantallas, la barra de título y las
    /// pantallas que otra página dejó pendientes (pedido creado o modificado).
    /// </summary>
    public class ConcretContainerPageViewModel : ViewModelBase
    {
        #region Attributes

        private static ConcretContainerPageViewModel _current;
        private static string _pendingPage;
        private static INavigationParameters _pendingParameters;

        #endregion

        #region Properties

        /// <summary>
        /// View model de la barra de título (NavTitleConcrete), con el servicio de navegación de esta
        /// página.
        /// </summary>
        public NavTitleConcreteViewModel NavTitleContext { get; }

        public DelegateCommand PlaceOrderCommand { get; }

        public DelegateCommand EditOrderCommand { get; }

        public DelegateCommand WalletStatusCommand { get; }

        public DelegateCommand ComplaintsCommand { get; }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor de tipo ConcretContainerPageViewModel.
        /// <param name="navigationService">Servicio de navegación.</param>
        /// <param name="eventAggregator">Eventos entre páginas.</param>
        /// </summary>
        public ConcretContainerPageViewModel(INavigationService navigationService, IEventAggregator eventAggregator) : base(navigationService)
        {
            NavTitleContext = new NavTitleConcreteViewModel(navigationService);
            PlaceOrderCommand = new DelegateCommand(async () =>
            {
                await NavigationService.NavigateAsync("SearchProductPage");
                // The order-taking section was chosen: its product page shows the section's alert.
                eventAggregator.GetEvent<SelectOrderPlaceConcreteTabEvent>().Publish();
            });
            EditOrderCommand = new DelegateCommand(() => NavigationService.NavigateAsync("EditOrderPage"));
            WalletStatusCommand = new DelegateCommand(() => NavigationService.NavigateAsync("ConcretMyQueriesPage"));
            ComplaintsCommand = new DelegateCommand(() => NavigationService.NavigateAsync("ConcreteComplaintConsultPage"));
            eventAggregator.GetEvent<NewOrderEvent>().Subscribe(NewOrder);
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Con "CompletedOrder" o "EditedOrder" deja pendiente la pantalla del pedido, que se muestra
        /// cuando esta página aparece.
        /// </summary>
        public override void Initialize(INavigationParameters parameters)
        {
            base.Initialize(parameters);
            _current = this;
            if (parameters.ContainsKey("CompletedOrder"))
            {
                _pendingPage = "CompletedOrderPage";
                _pendingParameters = parameters;
            }
            else if (parameters.ContainsKey("EditedOrder"))
            {
                _pendingPage = "EditedOrderPage";
                _pendingParameters = parameters;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Muestra en ventana modal la pantalla pendiente, si la hay.
        /// </summary>
        public static async void ShowPendingPage()
        {
            if (_current == null || _pendingPage == null)
                return;
            var page = _pendingPage;
            var parameters = _pendingParameters;
            _pendingPage = null;
            _pendingParameters = null;
            await _current.NavigationService.NavigateAsync(page, parameters, useModalNavigation: true, animated: true);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Un pedido nuevo empieza desde la búsqueda de productos de la página de inicio actual.
        /// </summary>
        private void NewOrder()
        {
            if (_current == this)
            {
                NavigationService.NavigateAsync("SearchProductPage");
            }
        }

        #endregion
    }
}

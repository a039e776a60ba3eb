using System;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Base.Infraestructure.DTO.ConsultOrder;
using Common.Base.Enum;
using Common.Base.Exceptions;
using Domain.Base.Services.PortalLogin;
using Domain.Concreto.Models;
using Domain.Concreto.Models.BlockOrders;
using Domain.Concreto.Models.ModifyOrder;
using Domain.Concreto.Models.Order;
using Domain.Concreto.Models.Order.Consult;
using Domain.Concreto.Models.Product;
using Domain.Concreto.Services;
using Domain.Concreto.Services.BlockOrders;
using Domain.Concreto.Services.Order;
using LibraryOrder.Concret.ViewModels.Domain;
using LibraryShared.Classes.Components.Timer;
using LibraryShared.Classes.Dependencies;
using LibraryShared.ViewModels;
using Prism;
using Prism.Commands;
using Prism.Navigation;
using Xamarin.Forms;

namespace LibraryOrder.Concret.ViewModels.Pages.PlaceOrder
{
    /// <summary>
    /// Modificación de un pedido existente: consulta el pedido por su número, comprueba que aún
    /// se puede cambiar y lo bloquea; el usuario cambia cantidad, fecha, hora, intervalo u orden
    /// de compra, y con las opciones de entrega de la modificación sigue a "SelectDatePage".
    /// </summary>
    public class EditOrderViewModel : ViewModelBase
    {
        #region Attributes

        private const string _country = "COL";
        /// <summary>
        /// Horas antes del despacho desde las que el pedido ya no se puede modificar.
        /// </summary>
        private const int _hoursProcessLimit = 3;
        private const string _serviceUser = "YOUR_SERVICE_USER";
        private const string _servicePassword = "YOUR_SERVICE_PASSWORD";
        private const string _unknownOrderMessage = "No encontramos un pedido con ese número en los proyectos de tu empresa.";

        private readonly IAccountService _accountService;
        private readonly IBlockOrderService _blockOrderService;
        private readonly IFirebaseDependency _firebase;
        private readonly IOrderService _orderService;
        private readonly ITimerComponent _timerComponent;
        private readonly IUpdateOrderService _updateOrderService;
        private readonly IUserPortalLoginService _userService;

        /// <summary>
        /// El pedido tal como lo devolvió la consulta, antes de los cambios del usuario.
        /// </summary>
        private ConsultOrderResponseModel _consultOrder;
        private decimal _currentQuantity;

        #endregion

        #region Properties

        private string _orderNumber;
        /// <summary>
        /// Número del pedido que se quiere modificar, escrito por el usuario.
        /// </summary>
        public string OrderNumber
        {
            get => _orderNumber;
            set
            {
                if (string.Equals(_orderNumber, value, StringComparison.Ordinal)) return;
                _orderNumber = value;
                OnPropertyChanged();
            }
        }

        private bool _isOrderLoaded;
        /// <summary>
        /// Verdadero cuando un pedido consultado se puede modificar y sus datos están en Order.
        /// </summary>
        public bool IsOrderLoaded
        {
            get => _isOrderLoaded;
            set
            {
                if (_isOrderLoaded == value) return;
                _isOrderLoaded = value;
                OnPropertyChanged();
            }
        }

        private bool _needsPurchaseOrder;
        /// <summary>
        /// Verdadero cuando el servicio indica que el pedido exige orden de compra.
        /// </summary>
        public bool NeedsPurchaseOrder
        {
            get => _needsPurchaseOrder;
            set
            {
                if (_needsPurchaseOrder == value) return;
                _needsPurchaseOrder = value;
                OnPropertyChanged();
            }
        }

        private OrderViewModel _order;
        /// <summary>
        /// Los datos del pedido que el usuario cambia, en modo edición.
        /// </summary>
        public OrderViewModel Order
        {
            get => _order;
            set
            {
                if (Equals(_order, value)) return;
                _order = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Consulta el pedido escrito en OrderNumber.
        /// </summary>
        public ICommand ConsultOrderCommand => new DelegateCommand(async () => await ConsultOrder());

        /// <summary>
        /// Valida los cambios y pide las opciones de entrega de la modificación.
        /// </summary>
        public ICommand ContinueCommand => new DelegateCommand(async () => await ContinueOrder());

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor de tipo EditOrderViewModel. La página lo crea con ella misma, así que el
        /// servicio de navegación y los servicios se toman del contenedor.
        /// <param name="page">Página que muestra este view model; el servicio de navegación parte de ella.</param>
        /// </summary>
        public EditOrderViewModel(Page page) : base(CreateNavigationService(page))
        {
            _accountService = Container.Resolve<IAccountService>();
            _blockOrderService = Container.Resolve<IBlockOrderService>();
            _firebase = Container.Resolve<IFirebaseDependency>();
            _orderService = Container.Resolve<IOrderService>();
            _timerComponent = Container.Resolve<ITimerComponent>();
            _updateOrderService = Container.Resolve<IUpdateOrderService>();
            _userService = Container.Resolve<IUserPortalLoginService>();
            Order = new OrderViewModel(NavigationService) { IsEditing = true };
        }

        #endregion

        #region Overrides

        public override void Initialize(INavigationParameters parameters)
        {
            base.Initialize(parameters);
            _firebase.SendEvent("Consulta pedidos Concreto", "Modificar pedido concreto");
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            // Al volver de los selectores de fecha y hora llegan los valores elegidos.
            if (parameters.GetNavigationMode() == NavigationMode.Back && IsOrderLoaded)
            {
                Order.GetValues(parameters);
            }

            base.OnNavigatedTo(parameters);
        }

        #endregion

        #region Private Methods

        private static INavigationService CreateNavigationService(Page page)
        {
            var navigationService = PrismApplicationBase.Current.Container.Resolve<INavigationService>();
            if (navigationService is IPageAware pageAware)
            {
                pageAware.Page = page;
            }
            return navigationService;
        }

        /// <summary>
        /// Consulta el pedido, comprueba que es de un proyecto de la empresa actual y que faltan
        /// más de tres horas para su despacho, pregunta si exige orden de compra, lo bloquea para
        /// modificarlo y carga sus datos. Cualquier fallo se muestra con su mensaje.
        /// </summary>
        private async Task ConsultOrder()
        {
            if (IsBusy) return;
            try
            {
                IsBusy = true;
                if (string.IsNullOrWhiteSpace(OrderNumber))
                    throw new Exception("Ingresa el número del pedido.");

                IsOrderLoaded = false;
                using (LoadingComponent.Show())
                {
                    var request = new ConsultOrderRequestModel
                    {
                        Country = _country,
                        OrderCode = OrderNumber.Trim()
                    };
                    var consultOrder = await _orderService.ConsultOrderAsync(request);
                    if (consultOrder == null || string.IsNullOrEmpty(consultOrder.OrderCode))
                        throw new WsControlledErrorException(_unknownOrderMessage);

                    // Solo se modifican pedidos de los proyectos de la empresa elegida.
                    var accounts = await _accountService.GetAccounts();
                    var account = accounts?.FirstOrDefault(acc => acc.ChildCode == consultOrder.ProjectCode);
                    if (account == null)
                        throw new WsControlledErrorException(_unknownOrderMessage);

                    var orderModel = new OrderModel
                    {
                        Header = new OrderHeaderModel
                        {
                            OrderNumber = consultOrder.OrderCode,
                            Date = consultOrder.ScheduleFor,
                            InitHour = consultOrder.ScheduleFor.ToString("HH:mm", CultureInfo.InvariantCulture)
                        }
                    };
                    if (!orderModel.Validate(_hoursProcessLimit, out string message))
                        throw new WsControlledErrorException(message);

                    request.CustomerCode = account.ClientCode;
                    request.ProjectCode = consultOrder.ProjectCode;
                    request.Line = consultOrder.Lines;
                    request.OrderDate = consultOrder.ScheduleFor.Date.ToString("s", CultureInfo.InvariantCulture);
                    NeedsPurchaseOrder = await _orderService.ConsultPOAsync(request);

                    await _blockOrderService.ToBlockModifyOrder(new BlockOrderModifyModelRequest
                    {
                        Country = _country,
                        Locked = ((int)BlockOrderEnum.Locked).ToString(CultureInfo.InvariantCulture),
                        OrderCode = consultOrder.OrderCode,
                        OrderDate = consultOrder.ScheduleFor.Date.ToString("s", CultureInfo.InvariantCulture),
                        UserLogin = _userService.GetUser()?.Email
                    });

                    await LoadOrder(consultOrder, account);
                }
                IsOrderLoaded = true;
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
        /// Pasa el pedido consultado al formulario en modo edición; el uso del producto se busca
        /// por su descripción y el método de descargue por su código.
        /// </summary>
        private async Task LoadOrder(ConsultOrderResponseModel consultOrder, AccountModel account)
        {
            _consultOrder = consultOrder;
            decimal.TryParse(consultOrder.Quantity, NumberStyles.Number, CultureInfo.InvariantCulture, out _currentQuantity);

            await Order.Init();
            var productUse = await Order.SetUsageByDescription(consultOrder.ProductUsage);
            var quantity = (double)_currentQuantity;

            Order.LoadOrder(new OrderInformationModel
            {
                Account = account,
                Bomb = consultOrder.Bomb,
                Date = consultOrder.ScheduleFor.Date,
                Interval = consultOrder.TruckSpacingsMins?.ToString(CultureInfo.InvariantCulture),
                NeedsAdjusment = quantity > 14,
                NeedsInterval = quantity > (double)account.LoadSize,
                PourMehotd = new PourMethodModel { PourMethodCode = consultOrder.PouringMethod },
                Product = new ProductResponseModel
                {
                    Code = consultOrder.ProductCode,
                    Name = consultOrder.ProductDescription
                },
                ProductUse = productUse,
                Quantity = quantity,
                Time = consultOrder.ScheduleFor.TimeOfDay
            });
            Order.Address = consultOrder.Address;
            Order.Comments = consultOrder.Comments;
            Order.Line = consultOrder.Lines;
            Order.MultiLine = consultOrder.IsMultiLine;
            Order.OrderNumber = consultOrder.OrderCode;
            Order.PurchaseOrder = consultOrder.PoNumber;
        }

        /// <summary>
        /// Valida los cambios, pide las opciones de entrega de la modificación y sigue a
        /// "SelectDatePage" con "Order", "StoredWebOrder" y "EditOrder".
        /// </summary>
        private async Task ContinueOrder()
        {
            if (IsBusy || !IsOrderLoaded) return;
            try
            {
                IsBusy = true;
                await Order.Validate(NeedsPurchaseOrder);

                StoreOrderModifyResponseModel response;
                using (LoadingComponent.Show())
                {
                    response = await _updateOrderService.GetDisponibilityModifyAsycn(CreateStoreOrderModify(), _serviceUser, _servicePassword);
                    if (response == null)
                        throw new Exception("Error en la respuesta a su solicitud por favor intente más tarde");
                }

                var order = Order.MapToOrderInformation();
                order.CurrentQuantity = _currentQuantity;
                order.CurrentPO = _consultOrder.PoNumber;
                order.NewPurchaseOrder = Order.PurchaseOrder;

                // La cuenta regresiva compartida parte de la vigencia de la modificación, como la
                // de un pedido nuevo, para no conservar la de un pedido anterior.
                _timerComponent.Stop();
                _timerComponent.Start(response.TokenExpirationTime);

                var parameters = new NavigationParameters
                {
                    { "Order", order },
                    { "StoredWebOrder", response },
                    { "EditOrder", true }
                };
                await NavigationService.NavigateAsync("SelectDatePage", parameters);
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
        /// La solicitud de disponibilidad de la modificación: los datos nuevos junto a la cantidad
        /// y la orden de compra anteriores. Fechas yyyy-MM-dd, hora HH:mm y cantidad en la cultura
        /// actual, que es con la que se convierte a número.
        /// </summary>
        private StoreOrderModifyRequestModel CreateStoreOrderModify()
        {
            var user = _userService.GetUser();
            int.TryParse(Order.Interval, out int truckSpacing);
            int.TryParse(_consultOrder.HoldOnQuantity, out int holdOnQuantity);

            return new StoreOrderModifyRequestModel
            {
                Avaliable = _consultOrder.Avaliable,
                Country = _country,
                DeliveryDate = Order.Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
                DeliveryDateText = Order.Date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture),
                HoldOnQuantity = holdOnQuantity,
                IsResidentialClient = _consultOrder.IsResidential,
                Line = _consultOrder.Lines,
                MixUsageName = Order.ProductUse.Description,
                ModelHour = new ModelHour
                {
                    Hour = Order.Time.Hours.ToString("00", CultureInfo.InvariantCulture),
                    Minutes = Order.Time.Minutes.ToString("00", CultureInfo.InvariantCulture)
                },
                OldOrderQuantity = _currentQuantity,
                OldPO = _consultOrder.PoNumber,
                OrderAdjustment = Order.Adjusment ? Order.AdjustQuantity : string.Empty,
                OrderCode = _consultOrder.OrderCode,
                OrderComments = _consultOrder.Comments,
                OrderDate = _consultOrder.ScheduleFor.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
                OrderQuantity = Order.Quantity.ToString(CultureInfo.CurrentCulture),
                PONumber = Order.PurchaseOrder ?? string.Empty,
                ProductCode = _consultOrder.ProductCode,
                ProductName = _consultOrder.ProductDescription,
                ProjectCode = _consultOrder.ProjectCode,
                ProjectName = Order.Account.WorkName,
                SelectedPourMethod = Order.PourMethodSelected?.PourMethodCode?.Trim(),
                ServiceCode = Order.Bomb,
                StarTime = Order.Time.ToString(@"hh\:mm", CultureInfo.InvariantCulture),
                StarTimeText = Order.Time.ToString(@"hh\:mm", CultureInfo.InvariantCulture),
                TruckSpacing = truckSpacing,
                TypeApp = "App",
                UsageCode = Order.ProductUse.Code,
                UserCreator = user == null ? string.Empty : $"{user.Name} {user.LastName}",
                UserEmail = user?.Email
            };
        }

        #endregion
    }
}

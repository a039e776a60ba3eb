/*
 * Handles concrete orders against the order web service: listing delivered, today's and future
 * orders, reading pour methods and GPS detail, and confirming, cancelling and consulting orders.
 * Requests are built either by mapping domain models to DTOs or through OrderRequestsMaker, which
 * receives the user repository. ValidatePayBomb stores a pay-bomb reply in _payBomb, and
 * CancelOrder reads that field to decide whether to set the request's Bomb field to "0". For that
 * reason, ValidatePayBomb has to run for an order before CancelOrder runs for the same order.
 * GetOrderCancelCauses fills the OrderCancelCauses list from which callers pick a cause.
 */
using AutoMapper;
using Common.Base.Dependencies.Mapper;
using Common.Concreto.Enum;
using Common.Base.Exceptions;
using Domain.Concreto.Models.Order;
using Infraestructure.Base.Repositories.Data;
using Infraestructure.Concreto.Repositories.WS;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Domain.Concreto.Models.Order.Consult;
using Infraestructure.Concreto.DTO.Request;
using Infraestructure.Concreto.DTO.Response;
using Infraestructure.Concreto.DTO.Order;
using Domain.Concreto.Clasess.Helpers;

namespace Domain.Concreto.Services
{
    public class OrderService : IOrderService
    {
        private readonly IMapper _mapper;
        private readonly IWsOrderRepository _wsOrderRepository;
        private readonly IUserRepository _userRepo;
        private readonly OrderRequestsMaker _orderRequestMaker;
        /// <summary>
        /// Holds the reply of the last ValidatePayBomb call, or null when that call skipped the
        /// lookup. It is not tied to any order, so it reflects whichever order was validated last.
        /// </summary>
        private GetPayBombResponseDTO _payBomb;

        public List<OrderCancelCausesModel> OrderCancelCauses { get; set; }

        public OrderService(
            IMapperDependency mapperDependency,
            IUserRepository userRepo,
            IWsOrderRepository wsOrderRepository)
        {
            _mapper = mapperDependency.GetMapper();
            _wsOrderRepository = wsOrderRepository;
            _userRepo = userRepo;
            // The request maker is created here rather than injected, and it shares the same user
            // repository.
            _orderRequestMaker = new OrderRequestsMaker(_userRepo);
        }

        public async Task ValidatePayBomb(OrderModel orderModel)
        {
            // Requires at least one detail, because the first one is read directly. The lookup is
            // skipped when that detail's BombString is "NO" (both sides are upper-cased, so "no"
            // also matches) or when the header state is exactly "EN REVISION". In both cases
            // _payBomb is cleared so that CancelOrder does not see an older reply.
            if (orderModel.Details.FirstOrDefault().BombString.ToUpper() == "NO".ToUpper()
                || orderModel.Header.State == "EN REVISION")
            {
                _payBomb = null;
                return;
            }
            _payBomb = await GetPayBomb(orderModel);
        }

        /// <summary>
        /// The three order lists differ only in the repository call; each maps the filter to the
        /// same OrderRequestDTO type.
        /// </summary>
        public async Task<List<OrderModel>> GetDeliveredOrders(OrderFilterModel request)
        {
            var requestDTO = _mapper.Map<OrderRequestDTO>(request);

            var orders = await _wsOrderRepository.GetDeliveredOrders(requestDTO);

            return _mapper.Map<List<OrderModel>>(orders);
        }

        public async Task<List<OrderModel>> GetFutureOrders(OrderFilterModel request)
        {
            var requestDTO = _mapper.Map<OrderRequestDTO>(request);

            var orders = await _wsOrderRepository.GetFutureOrders(requestDTO);

            return _mapper.Map<List<OrderModel>>(orders);
        }

        public async Task<List<OrderModel>> GetTodayOrders(OrderFilterModel request)
        {
            var requestDTO = _mapper.Map<OrderRequestDTO>(request);
            var orders = await _wsOrderRepository.GetTodayOrders(requestDTO);

            return _mapper.Map<List<OrderModel>>(orders);
        }


        public async Task<List<PourMethodModel>> GetPourMethods()
        {
            var pourMethods = await _wsOrderRepository.GetPourMethods();
            return _mapper.Map<List<PourMethodModel>>(pourMethods);
        }

        public async Task<OrderDetailGpsResponseModel> GetOrderDetailGps(OrderDetailGpsRequestModel request)
        {
            var requestDTO = _mapper.Map<OrderDetailGpsRequestDTO>(request);
            var responseDTO = await _wsOrderRepository.GetOrderDetailGps(requestDTO);

            return _mapper.Map<OrderDetailGpsResponseModel>(responseDTO);
        }

        public async Task GetOrderCancelCauses()
        {
            var response = await _wsOrderRepository.GetOrderCancelCauses();
            // Replaces the list on each call; the list stays null until this method has completed
            // once.
            OrderCancelCauses = _mapper.Map<List<OrderCancelCausesModel>>(response);
        }

        public async Task<OrderCancelResponseModel> CancelOrder(
            string comments,
            OrderCancelCausesModel orderCancelCausesSelectedOrderModel,
            OrderModel orderModel)
        {
            var request = new OrderCancelRequestDTO();
            // The cause is checked before any request is built, so a missing cause fails without
            // contacting the service.
            if (orderCancelCausesSelectedOrderModel == null)
                throw new WsControlledErrorException("Debe elegir una causa de cancelación.");
            _orderRequestMaker.GetCancelRequestModel(out request, orderModel);
            request.CancelCode = orderCancelCausesSelectedOrderModel.IdCause;
            // A null comment is sent as an empty string.
            request.Comments = comments ?? string.Empty;

            // Because && binds tighter than ||, Bomb becomes "0" either when a pay-bomb reply
            // exists and its Apply value is "no" in any casing, or when the order state is "EN
            // REVISION". For example, the state "EN REVISION" sets Bomb to "0" even when _payBomb
            // is null. In every other case the value set by the request maker is kept.
            if ((_payBomb != null && 
                _payBomb.Apply.ToLower() == "NO".ToLower() ||
                orderModel.Header.State == "EN REVISION"))
                request.Bomb = "0";


            var responseOrder = await _wsOrderRepository.CancelOrder(request);

            // OrderStatus is compared as text with the Success value's integer written as a
            // decimal string. Any other status raises a controlled error carrying the service's
            // message.
            if (responseOrder.OrderStatus != ((int)ResponseModifyOrderStatus.Success).ToString("d"))
                throw new WsControlledErrorException(responseOrder.Message);

            return _mapper.Map<OrderCancelResponseModel>(responseOrder);
        }

        public async Task<OrderCancelResponseModel> ConfirmOrder(
            string comments,
            OrderModel orderModel)
        {
            var request = new OrderConfirmRequestDTO();
            _orderRequestMaker.GetConfirmRequestModel(out request, orderModel);
            // Unlike CancelOrder, a null comment is passed on as is.
            request.Comments = comments;

            var responseOrder = await _wsOrderRepository.ConfirmOrder(request);

            if (responseOrder.OrderStatus != ((int)ResponseModifyOrderStatus.Success).ToString("d"))
                throw new WsControlledErrorException(responseOrder.Message);

            return _mapper.Map<OrderCancelResponseModel>(responseOrder);
        }

        public async Task<ConsultOrderResponseModel> ConsultOrderAsync(ConsultOrderRequestModel request)
        {
            var requestDTO = _mapper.Map<ConsultOrderRequestDto>(request);

            var orders = await _wsOrderRepository.ConsultOrderAsync(requestDTO, "Mirelor", "YOUR_PASSWORD");

            return _mapper.Map<ConsultOrderResponseModel>(orders);
        }

        /// <summary>
        /// Returns the repository's boolean directly, with no mapping step.
        /// </summary>
        public async Task<bool> ConsultPOAsync(ConsultOrderRequestModel request)
        {
            var requestDTO = _mapper.Map<ConsultOrderRequestDto>(request);

            return await _wsOrderRepository.ConsultPOAsync(requestDTO, "Mirelor", "YOUR_PASSWORD");
        }

        private async Task<GetPayBombResponseDTO> GetPayBomb(OrderModel orderModel)
        {
            // The request maker builds the pay-bomb request from the order through an out
            // parameter.
            _orderRequestMaker.GetPayBombRequestModel(out GetPayBombRequestDTO request, orderModel);
                
            return await _wsOrderRepository.GetPayBomb(request);
        }
    }
}

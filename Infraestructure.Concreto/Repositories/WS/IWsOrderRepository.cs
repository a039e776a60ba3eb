/*
 * Order web services: delivered, future and today's orders share one filter type, alongside pour
 * methods, order GPS detail, cancel causes, GetPayBomb, cancel and confirm.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Infraestructure.Concreto.DTO.Order;
using Infraestructure.Concreto.DTO.Request;
using Infraestructure.Concreto.DTO.Response;

namespace Infraestructure.Concreto.Repositories.WS
{
    /// <summary>
    /// Servicios web de pedidos del módulo de concreto.
    /// </summary>
    public interface IWsOrderRepository
    {
        Task<List<OrderResponseDTO>> GetDeliveredOrders(OrderRequestDTO filter);

        Task<List<OrderResponseDTO>> GetFutureOrders(OrderRequestDTO filter);

        Task<List<OrderResponseDTO>> GetTodayOrders(OrderRequestDTO filter);

        Task<List<PourMethodResponseDTO>> GetPourMethods();

        /// <summary>
        /// ConsultOrderAsync and ConsultPOAsync take basic credentials from the caller, while the
        /// other methods take none.
        /// </summary>
        Task<ConsultOrderResponseDTO> ConsultOrderAsync(ConsultOrderRequestDto request, string user, string password);

        Task<bool> ConsultPOAsync(ConsultOrderRequestDto request, string user, string password);

        Task<OrderDetailGpsResponseDTO> GetOrderDetailGps(OrderDetailGpsRequestDTO request);

        Task<List<OrderCancelCausesDTO>> GetOrderCancelCauses();

        Task<GetPayBombResponseDTO> GetPayBomb(GetPayBombRequestDTO request);

        /// <summary>
        /// CancelOrder and ConfirmOrder share OrderCancelResponseDTO as their reply type.
        /// </summary>
        Task<OrderCancelResponseDTO> CancelOrder(OrderCancelRequestDTO request);

        Task<OrderCancelResponseDTO> ConfirmOrder(OrderConfirmRequestDTO request);
    }
}

/*
 * Declares order lookups and actions, mostly asynchronous calls that return models.
 * GetOrderCancelCauses and ValidatePayBomb return a bare Task, and OrderCancelCauses is a
 * read-only list property.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Domain.Concreto.Models.Order;
using Domain.Concreto.Models.Order.Consult;

namespace Domain.Concreto.Services
{
    /// <summary>
    /// Pedidos de concreto: listas, métodos de descargue, consulta, cancelación y confirmación.
    /// </summary>
    public interface IOrderService
    {
        List<OrderCancelCausesModel> OrderCancelCauses { get; }

        Task ValidatePayBomb(OrderModel orderModel);

        Task<List<OrderModel>> GetDeliveredOrders(OrderFilterModel request);

        Task<List<OrderModel>> GetFutureOrders(OrderFilterModel request);

        Task<List<OrderModel>> GetTodayOrders(OrderFilterModel request);

        Task<List<PourMethodModel>> GetPourMethods();

        Task<OrderDetailGpsResponseModel> GetOrderDetailGps(OrderDetailGpsRequestModel request);

        Task GetOrderCancelCauses();

        /// <summary>
        /// CancelOrder and ConfirmOrder both return OrderCancelResponseModel, but only CancelOrder
        /// takes the selected cancel cause.
        /// </summary>
        Task<OrderCancelResponseModel> CancelOrder(string comments, OrderCancelCausesModel orderCancelCausesSelectedOrderModel, OrderModel orderModel);

        Task<OrderCancelResponseModel> ConfirmOrder(string comments, OrderModel orderModel);

        Task<ConsultOrderResponseModel> ConsultOrderAsync(ConsultOrderRequestModel request);

        /// <summary>
        /// This takes the same request type as ConsultOrderAsync but returns only a bool.
        /// </summary>
        Task<bool> ConsultPOAsync(ConsultOrderRequestModel request);
    }
}

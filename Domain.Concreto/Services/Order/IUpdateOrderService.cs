/*
 * Declares asynchronous availability, confirmation and modification calls. The modify pair take
 * user and password strings beside the request, but the plain availability and confirmation pair
 * do not.
 */
using System.Threading.Tasks;
using Domain.Concreto.Models.ModifyOrder;
using Domain.Concreto.Models.Order;
using Domain.Concreto.Models.Order.Contingency;
using Domain.Concreto.Models.Order.Contingency.ConfirmOrder;

namespace Domain.Concreto.Services.Order
{
    /// <summary>
    /// Disponibilidad, confirmación y modificación de pedidos, y estado de contingencia.
    /// </summary>
    public interface IUpdateOrderService
    {
        Task<ContingencyStateResponseModel> GetContingencyStatus();

        /// <summary>
        /// Confirming during contingency uses its own request and response types, apart from
        /// ConfirmOrderAsycn.
        /// </summary>
        Task<ResponseConfirmOrderContingencyModel> ConfirmOrderInContingency(ConfirmOrderContingencyModel request);

        Task<StoreOrderModifyResponseModel> GetDisponibilityModifyAsycn(StoreOrderModifyRequestModel request, string user, string password);

        Task<WebOrderModel> GetDisponibilityAsycn(StoreOrderModel request);

        Task<ConfirmResponseModel> ConfirmOrderAsycn(BaseConfirmOrderModel request);

        Task<ConfirmModifyResponseModel> ConfirmOrderModifyAsycn(ConfirmModifyRequestModel request, string user, string password);

        /// <summary>
        /// This returns a bare Task, so a caller learns only whether the call completed or failed.
        /// </summary>
        Task CancelTokenAsync(string orderToken);
    }
}

/*
 * Order-taking calls. A new order gets availability and then is either confirmed or has its offer
 * token released with CancelTokenAsync. Modifying an existing order uses its own availability and
 * confirm pair with basic credentials, and contingency has a status query and a batch
 * confirmation.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Infraestructure.Concreto.DTO.Order;
using Infraestructure.Concreto.DTO.Order.Contingency;
using Infraestructure.Concreto.DTO.Order.Contingency.ConfirmOrder;
using Infraestructure.Concreto.DTO.Request;
using Infraestructure.Concreto.DTO.Response;

namespace Infraestructure.Concreto.Repositories.WS.Order
{
    /// <summary>
    /// Servicios web de la toma de pedidos: contingencia, disponibilidad, confirmación y modificación.
    /// </summary>
    public interface IWsUpdateOrderRepository
    {
        Task<ContingencyResponseDTO<ContingencyStateResponseDTO>> GetContingencyStatus();

        /// <summary>
        /// Takes a list, so several orders are confirmed in one request.
        /// </summary>
        Task<ContingencyResponseDTO<ResponseConfirmOrderContingencyDTO>> ConfirmOrderInContingency(List<ConfirmOrderContingencyDTO> orders);

        Task<WebOrderDTO> GetDisponibilityAsycn(StoreOrderDTO request);

        Task<ConfirmResponseDTO> ConfirmOrderAsycn(BaseConfirmOrderDTO request);

        Task CancelTokenAsync(string orderToken);

        Task<StoreOrderModifyResponseDto> GetDisponibilityModifyAsycn(StoreOrderModifyRequestDto request, string user, string password);

        Task<ConfirmModifyResponseDto> ConfirmOrderModifyAsycn(ConfirmModifyRequestDto request, string user, string password);
    }
}

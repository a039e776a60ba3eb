using System.Threading.Tasks;
using Infraestructure.Concreto.DTO.BlockOrders;

namespace Infraestructure.Concreto.Repositories.WS.BlockOrders
{
    /// <summary>
    /// Bloqueo y desbloqueo de un pedido para modificarlo.
    /// </summary>
    public interface IWsBlockOrderRepository
    {
        Task<BlockOrderModifyResponseDto> ToBlockAndUnlockModify(BlockOrderModifyRequestDto request, string user, string password);
    }
}

using System.Threading.Tasks;
using Domain.Concreto.Models.BlockOrders;

namespace Domain.Concreto.Services.BlockOrders
{
    /// <summary>
    /// Bloqueo de un pedido mientras se modifica.
    /// </summary>
    public interface IBlockOrderService
    {
        Task<BlockOrderModifyModelResponse> ToBlockModifyOrder(BlockOrderModifyModelRequest model);
    }
}

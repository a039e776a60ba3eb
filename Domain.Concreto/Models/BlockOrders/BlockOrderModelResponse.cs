/*
 * Result of a block request: status text, a timer count and a message.
 */
using Common.Base.Enum;

namespace Domain.Concreto.Models.BlockOrders
{
    public class BlockOrderModelResponse
    {
        public string Status { get; set; }
        public int Timer { get; set; }
        public string Message { get; set; }
    }
}

/*
 * Carries an order number, date text and a BlockOrderEnum lock value.
 */
using Common.Base.Enum;

namespace Domain.Concreto.Models.BlockOrders
{
    public class BlockOrderModelRequest
    {
        public string OrderNumber { get; set; }
        public string DateOrder { get; set; }
        public BlockOrderEnum Locked { get; set; }
    }
}

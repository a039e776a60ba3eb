/*
 * Result of a modification: status, error text and the resulting OrderModel.
 */
using Domain.Concreto.Models.Order.Consult;

namespace Domain.Concreto.Models.ModifyOrder
{
    public class ModifyOrderResponseContract
    {
        public string Status { get; set; }
        public string Error { get; set; }
        public OrderModel NewOrder { get; set; }
    }
}

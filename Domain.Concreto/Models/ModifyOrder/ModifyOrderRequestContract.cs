/*
 * Request to change an order line's quantity. NewQTY and Adjust are text, and two flags mark a
 * future order and whether an adjustment is required.
 */
namespace Domain.Concreto.Models.ModifyOrder
{
    public  class ModifyOrderRequestContract
    {
        public string OrderDate { get; set; }
        public string OrderCode { get; set; }
        public string Line { get; set; }
        public string NewQTY { get; set; }
        public bool IsFuture { get;  set; }
        public bool IsRequiredAdjust { get; set; }
        public string Adjust { get;  set; }
    }
}

/*
 * Cancellation data for one order line, all text, including the chosen CancelCode. Unlike the
 * cancel DTO built by OrderRequestsMaker, it has no product code, purchase order or comments.
 */
namespace Domain.Concreto.Models.Order.Consult
{
    public class OrderCancelRequestModel
    {
        public string Lines { get; set; }
        public string Sequence { get; set; }
        public string Bomb { get; set; }
        public string Product { get; set; }
        public string Hour { get; set; }
        public string Quantity { get; set; }
        public string Client { get; set; }
        public string Work { get; set; }
        public string CancelCode { get; set; }
        public string OrderCode { get; set; }
        public string OrderDate { get; set; }
    }
}

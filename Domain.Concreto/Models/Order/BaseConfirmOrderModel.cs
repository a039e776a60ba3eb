/*
 * Plain data for confirming an order, with no behavior: the caller fills every property, and
 * nothing here checks or derives a value.
 */
namespace Domain.Concreto.Models.Order
{
    /// <summary>
    /// Order confirmation: the option chosen (SelectionId, DeliveryDate, Time), the product and
    /// quantities, and the offer token.
    /// </summary>
    public class BaseConfirmOrderModel
    {
        public bool Confirmed { get; set; }
        public string ChildCode { get; set; }
        public bool LoadsDistributionChanged { get; set; }
        /// <summary>
        /// This array has no initializer, so it stays null until a caller assigns it.
        /// </summary>
        public decimal[] LoadsSized { get; set; }
        public string Notes { get; set; }
        public string OrderCode { get; set; }
        public string PONumber { get; set; }
        public decimal Price { get; set; }
        public string ProductName { get; set; }
        public string ProductCode { get; set; }
        public string ProjectAddress { get; set; }
        public decimal Quantity { get; set; }
        /// <summary>
        /// DeliveryDate and Time are plain strings, so their format is whatever the caller puts in,
        /// and nothing here parses them.
        /// </summary>
        public string DeliveryDate { get; set; }
        public int SelectionId { get; set; }
        public string Message { get; set; }
        public string Source { get; set; }
        public string Time { get; set; }
        public string Token { get; set; }
    }
}

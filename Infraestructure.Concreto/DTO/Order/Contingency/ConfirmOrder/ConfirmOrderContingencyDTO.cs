/*
 * Plain data carriers for a contingency confirmation, nested three levels: the request holds
 * scheduling and requester fields, a Take block and Products, whose Product list wraps each
 * ProductContingencyDTO in its own ProductMainContingencyDTO. No type here has logic or defaults,
 * so nested objects and lists stay null until the caller fills them.
 * ResponsePreorderContingencyDTO returns a filled request as its Payload.
 */
using System.Collections.Generic;

namespace Infraestructure.Concreto.DTO.Order.Contingency.ConfirmOrder
{
    /// <summary>
    /// Request body for confirming an order through the contingency path; Products carries the main
    /// order code and the product lines to confirm.
    /// </summary>
    public class ConfirmOrderContingencyDTO
    {
        public string OrderDate { get; set; }
        public string ParentCode { get; set; }
        public string ChildCode { get; set; }
        public string StartTime { get; set; }
        public int UnloadTime { get; set; }
        public int Intervals { get; set; }
        public int ServiceCode { get; set; }
        public int Available { get; set; }
        public int AdjustQuantity { get; set; }
        public ProductListContingencyDTO Products { get; set; }
        public string UserMail { get; set; }
        public string UserName { get; set; }
        public string UserPhone { get; set; }
        public string Po { get; set; }
        public string Instructions { get; set; }
        public string NotificationType { get; set; }
        public int Multiline { get; set; }
        public int ItemId { get; set; }
        /// <summary>
        /// Null unless set; these three text fields travel as their own nested object rather than
        /// beside the order fields.
        /// </summary>
        public TakeConfirmDTO Take { get; set; }
    }

    public class TakeConfirmDTO
    {
        public string Nit { get; set; }
        public string ProjectName { get; set; }
        public string Delivery { get; set; }
    }

    public class MainOrderContingencyDTO
    {
        public string OrderCode { get; set; }
    }

    public class ProductContingencyDTO
    {
        public int Sequence { get; set; }
        public string ProductCode { get; set; }
        public string UsageCode { get; set; }
        /// <summary>
        /// Quantity is decimal while LoadSize is int, so a fractional amount fits here but not in
        /// the load size.
        /// </summary>
        public decimal Quantity { get; set; }
        public int LoadSize { get; set; }
        public string UsageName { get; set; }
        public string ProductName { get; set; }
    }

    /// <summary>
    /// MainOrder identifies the order being confirmed, and each Product entry wraps one line of it.
    /// </summary>
    public class ProductListContingencyDTO
    {
        public MainOrderContingencyDTO MainOrder { get; set; }
        /// <summary>
        /// Each entry adds one wrapper level, so a line is reached as Product[i].Product; a null
        /// list and an empty list are different values.
        /// </summary>
        public List<ProductMainContingencyDTO> Product { get; set; }
    }

    public class ProductMainContingencyDTO
    {
        public ProductContingencyDTO Product { get; set; }
    }
}

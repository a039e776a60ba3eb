/*
 * A plain holder for a purchase order and its product lines, with no logic of its own.
 */
using System;
using System.Collections.Generic;

namespace Domain.Concreto.Models.Product
{
    /// <summary>
    /// Purchase order with its product lines. Only ExpirationDate is nullable.
    /// </summary>
    public class PurchaseOrderResponseModel
    {
        public int PurchaseOrderId { get; set; }
        public string PurchaseOrderCode { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string JobCode { get; set; }
        /// <summary>
        /// This date stays null when no expiration is set, while the non-nullable dates below fall
        /// back to DateTime.MinValue.
        /// </summary>
        public DateTime? ExpirationDate { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime ModificationDate { get; set; }
        public bool Status { get; set; }
        /// <summary>
        /// This list has no initializer, so it is null until assigned.
        /// </summary>
        public List<PurchaseOrderProductModel> PurchaseOrderProducts { get; set; }
    }
}

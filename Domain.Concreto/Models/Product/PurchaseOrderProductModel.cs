/*
 * Holds one product of a purchase order: its initial and current quantities, an optional
 * threshold, a notification email, two ids and a creation date.
 */
using System;

namespace Domain.Concreto.Models.Product
{ 
    public class PurchaseOrderProductModel
    {
        public string ProductCode { get; set; }

        public double InitialQuantity { get; set; }

        public double CurrentQuantity { get; set; }
        /// <summary>
        /// QuantityThreshold is nullable, so null means that no threshold is set.
        /// </summary>
        public double? QuantityThreshold { get; set; }

        public string NotificationEmail { get; set; }
        public int PurchaseOrderProductId { get; set; }
        public int PurchaseOrderId { get; set; }

        public DateTime CreationDate { get; set; }
    }
}

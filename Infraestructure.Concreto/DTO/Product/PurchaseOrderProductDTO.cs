/*
 * Tracks one product within a purchase order. It holds the initial and current quantities, an
 * optional threshold, a notification email, a creation date, and the ids tying it to its purchase
 * order.
 */
using System;
using Newtonsoft.Json;

namespace Infraestructure.Concreto.DTO.Product
{
    public class PurchaseOrderProductDTO
    {
        [JsonProperty("productCode")]
        public string ProductCode { get; set; }
        [JsonProperty("initialQuantity")]
        public double InitialQuantity { get; set; }
        [JsonProperty("currentQuantity")]
        public double CurrentQuantity { get; set; }
        /// <summary>
        /// Nullable, so a product without a threshold stays null instead of zero.
        /// </summary>
        [JsonProperty("quantityThreshold")]
        public double? QuantityThreshold { get; set; }
        [JsonProperty("notificationEmail")]
        public string NotificationEmail { get; set; }
        [JsonProperty("purchaseOrderProductId")]
        public int PurchaseOrderProductId { get; set; }
        [JsonProperty("purchaseOrderId")]
        public int PurchaseOrderId { get; set; }
        [JsonProperty("creationDate")]
        public DateTime CreationDate { get; set; }

    }
}

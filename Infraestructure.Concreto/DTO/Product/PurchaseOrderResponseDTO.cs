/*
 * Describes a purchase order for a job with its id, code, name, description, dates and status. It
 * nests its products as a list of PurchaseOrderProductDTO.
 */
using System;
using Newtonsoft.Json;

namespace Infraestructure.Concreto.DTO.Product
{
    public class PurchaseOrderResponseDTO
    {
        [JsonProperty("purchaseOrderId")]
        public int PurchaseOrderId { get; set; }
        [JsonProperty("purchaseOrderCode")]
        public string PurchaseOrderCode { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("description")]
        public string Description { get; set; }
        [JsonProperty("jobCode")]
        public string JobCode { get; set; }
        /// <summary>
        /// Only the expiration date is nullable. A missing creation or modification date
        /// deserializes to DateTime.MinValue.
        /// </summary>
        [JsonProperty("expirationDate")]
        public DateTime? ExpirationDate { get; set; }
        [JsonProperty("creationDate")]
        public DateTime CreationDate { get; set; }
        [JsonProperty("modificationDate")]
        public DateTime ModificationDate { get; set; }
        /// <summary>
        /// A plain bool, so a missing key also yields false.
        /// </summary>
        [JsonProperty("status")]
        public bool Status { get; set; }
        [JsonProperty("purchaseOrderProducts")]
        public System.Collections.Generic.List<PurchaseOrderProductDTO> PurchaseOrderProducts { get; set; }

    }
}

/*
 * Cancellation request body that mixes two naming schemes. Client, Work and the Order_, Cancel_
 * and PurchaseOrder members use the keys in their JsonProperty attributes, while the rest go out
 * under their C# names.
 */
using Newtonsoft.Json;

namespace Infraestructure.Concreto.DTO.Request
{
    public class OrderCancelRequestDTO
    {
        [JsonProperty("Cliente")]
        public string Client { get; set; }
        [JsonProperty("Obra")]
        public string Work { get; set; }
        /// <summary>
        /// This property and the next seven carry no attribute, so Newtonsoft uses the property
        /// name itself as the JSON key.
        /// </summary>
        public string Comments { get; set; }
        public string Lines { get; set; }
        public string Sequence { get; set; }
        public string Bomb { get; set; }
        public string Product { get; set; }
        public string ProductCode { get; set; }
        public string Hour { get; set; }
        public string Quantity { get; set; }
        [JsonProperty("Order_Code")]
        public string OrderCode { get; set; }
        [JsonProperty("Order_Date")]
        public string OrderDate { get; set; }
        [JsonProperty("Cancel_Code")]
        public string CancelCode { get; set; }
        [JsonProperty("PurchaseOrder")]
        public string PurchaseOrder { get; set; }
    }
}

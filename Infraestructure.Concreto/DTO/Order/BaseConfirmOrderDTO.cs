/*
 * Gathers the fields of an order confirmation. Newtonsoft.Json maps each one to a camel-case key
 * that can differ from the C# name: ChildCode to jobCode, DeliveryDate to selectedDate, Time to
 * startTimeString and LoadsSized to loads.
 */
using Newtonsoft.Json;

namespace Infraestructure.Concreto.DTO.Order
{
    public class BaseConfirmOrderDTO
    {
        [JsonProperty("confirmed")]
        public bool Confirmed { get; set; }
        [JsonProperty("jobCode")]
        public string ChildCode { get; set; }
        [JsonProperty("loadDistributionChange")]
        public bool LoadsDistributionChanged { get; set; }
        [JsonProperty("loads")]
        public decimal[] LoadsSized { get; set; }
        [JsonProperty("notes")]
        public string Notes { get; set; }
        [JsonProperty("orderCode")]
        public string OrderCode { get; set; }
        [JsonProperty("poNumber")]
        public string PONumber { get; set; }
        [JsonProperty("price")]
        public decimal Price { get; set; }
        [JsonProperty("product")]
        public string ProductName { get; set; }
        [JsonProperty("productCode")]
        public string ProductCode { get; set; }
        [JsonProperty("projectAddress")]
        public string ProjectAddress { get; set; }
        [JsonProperty("quantity")]
        public decimal Quantity { get; set; }
        [JsonProperty("selectedDate")]
        public string DeliveryDate { get; set; }
        /// <summary>
        /// The integer id of the chosen option, bound to selectedId.
        /// </summary>
        [JsonProperty("selectedId")]
        public int SelectionId { get; set; }
        /// <summary>
        /// This is the only capitalised key here, so serialization writes Message. Newtonsoft still
        /// matches message case-insensitively when reading.
        /// </summary>
        [JsonProperty("Message")]
        public string Message { get; set; }
        [JsonProperty("source")]
        public string Source { get; set; }
        [JsonProperty("startTimeString")]
        public string Time { get; set; }
        [JsonProperty("token")]
        public string Token { get; set; }
    }
}

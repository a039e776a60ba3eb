/*
 * One load of an order, filled from the loads array of OrderResponseDTO. Newtonsoft maps English
 * camelCase keys onto properties whose names often differ from them.
 */
using Newtonsoft.Json;

namespace Infraestructure.Concreto.DTO.Response
{
    public class OrderDetailResponseDTO
    {
        /// <summary>
        /// BombId takes the integer from bombEnum and BombString takes bombString; nothing here
        /// keeps the two consistent.
        /// </summary>
        [JsonProperty("bombEnum")]
        public int BombId { get; set; }
        [JsonProperty("bombString")]
        public string BombString { get; set; }        
        [JsonProperty("driverName")]
        public string DriverName { get; set; }
        [JsonProperty("efficiency")]
        public string Efficiency { get; set; }
        [JsonProperty("lastStatus")]
        public string LastStatusId { get; set; }
        [JsonProperty("lastStatusName")]
        public string LastStatus { get; set; }
        [JsonProperty("mixerCode")]
        public string Mixer { get; set; }
        /// <summary>
        /// Despachado is filled from orderedQuantity, while quantityDispatched goes to
        /// QuantityDispatched.
        /// </summary>
        [JsonProperty("orderedQuantity")]
        public decimal Despachado { get; set; }
        [JsonProperty("plant")]
        public string PlantName { get; set; }
        [JsonProperty("plantCode")]
        public string PlantCode { get; set; }
        [JsonProperty("quantityAccumulated")]
        public decimal QuantityAccumulated { get; set; }
        [JsonProperty("quantityDispatched")]
        public decimal QuantityDispatched { get; set; }
        [JsonProperty("remission")]
        public string Remision { get; set; }
        [JsonProperty("scheduledTime")]
        public string ScheduledTime { get; set; }
        /// <summary>
        /// TimeOnJob is the only nullable number, so a JSON null here gives null, whereas a null
        /// for BombId or any other decimal makes deserialization throw.
        /// </summary>
        [JsonProperty("timeOnJob")]
        public decimal? TimeOnJob { get; set; }
        [JsonProperty("purchaseOrder")]
        public string PurchaseOrder { get; set; }
    }
}

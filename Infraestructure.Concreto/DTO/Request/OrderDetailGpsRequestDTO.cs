/*
 * Request body for a GPS detail lookup on an order; every property is a string bound to the key in
 * its JsonProperty attribute.
 */
using Newtonsoft.Json;

namespace Infraestructure.Concreto.DTO.Request
{
    public class OrderDetailGpsRequestDTO
    {
        [JsonProperty("startTime")]
        public string InitHour { get; set; }

        [JsonProperty("licensePlate")]
        public string Plate { get; set; }

        [JsonProperty("strSegSepstring")]
        public string StrSegSepstring { get; set; }

        [JsonProperty("jobCode")]
        public string JobCode { get; set; }

        /// <summary>
        /// The wire key is plantConde rather than the property name, so payloads must use that
        /// exact spelling.
        /// </summary>
        [JsonProperty("plantConde")]
        public string PlantCode { get; set; }

        [JsonProperty("clientCode")]
        public string ClientCode { get; set; }
    }
}

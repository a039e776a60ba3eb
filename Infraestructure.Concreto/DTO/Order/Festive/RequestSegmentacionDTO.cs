/*
 * Builds a request that names the client, job, product, usage code, city and zone, plus a pump
 * flag. It also carries the client's current date as a string and a nested RequestFutureDaysDTO.
 */
using Newtonsoft.Json;

namespace Infraestructure.Concreto.DTO.Order.Festive
{
    public class RequestSegmentacionDTO
    {
        [JsonProperty("city")]
        public string City { get; set; }

        [JsonProperty("clientCode")]
        public string ClientCode { get; set; }

        [JsonProperty("currentClientDate")]
        public string CurrentClientDate { get; set; }

        /// <summary>
        /// Written as null when unset, because only the nested type's own fields ignore nulls.
        /// </summary>
        [JsonProperty("futureDays")]
        public RequestFutureDaysDTO FutureDays { get; set; }

        [JsonProperty("jobCode")]
        public string JobCode { get; set; }

        [JsonProperty("productCode")]
        public string ProductCode { get; set; }

        [JsonProperty("pumpCheck")]
        public bool PumpCheck { get; set; }

        [JsonProperty("usageCode")]
        public string UsageCode { get; set; }

        [JsonProperty("zone")]
        public string Zone { get; set; }
    }
}

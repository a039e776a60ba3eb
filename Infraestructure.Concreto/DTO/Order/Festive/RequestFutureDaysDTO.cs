/*
 * Both fields are left out of the JSON when null, so a caller can send either an expiration date
 * or a day count on its own.
 */
using Newtonsoft.Json;

namespace Infraestructure.Concreto.DTO.Order.Festive
{
    public class RequestFutureDaysDTO
    {
        [JsonProperty("expirationDate", NullValueHandling = NullValueHandling.Ignore)]
        public string ExpirationDate { get; set; }

        [JsonProperty("futureDays", NullValueHandling = NullValueHandling.Ignore)]
        public int? FutureDays { get; set; }
    }
}

/*
 * Result of a cancellation call, read from upper-case keys. Every field, CREATED included, is a
 * string, so callers compare text rather than a boolean.
 */
using Newtonsoft.Json;

namespace Infraestructure.Concreto.DTO.Response
{
    public class OrderCancelResponseDTO
    {
        [JsonProperty("CREATED")]
        public string Created { get; set; }
        [JsonProperty("MESSAGE")]
        public string Message { get; set; }
        [JsonProperty("ORDER_STATUS")]
        public string OrderStatus { get; set; }
        [JsonProperty("TECHNICAL")]
        public string Technical { get; set; }
        [JsonProperty("TRANSACTION")]
        public string Transaction { get; set; }
    }
}

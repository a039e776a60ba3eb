/*
 * Order-list request in which the string Date goes out under currectClientTime, and InitRegister
 * and FinalRegister go out as the integers fromRegister and toRegister, 0 when unset.
 */
using Newtonsoft.Json;

namespace Infraestructure.Concreto.DTO.Request
{
    public class OrderRequestDTO
    {
        [JsonProperty("clientCode")]
        public string ClientCode { get; set; }
        [JsonProperty("jobCode")]
        public string JobCode { get; set; }
        [JsonProperty("currectClientTime")]
        public string Date { get; set; }
        [JsonProperty("fromRegister")]
        public int InitRegister { get; set; }
        [JsonProperty("toRegister")]
        public int FinalRegister { get; set; }
    }
}

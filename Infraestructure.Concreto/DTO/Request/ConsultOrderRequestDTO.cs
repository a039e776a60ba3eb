/*
 * Body of an order lookup request, with every member a string. Newtonsoft writes each string under
 * the camelCase key in its JsonProperty attribute, so renaming a C# property does not change the
 * wire format.
 */
using Newtonsoft.Json;

namespace Infraestructure.Concreto.DTO.Request
{
    public class ConsultOrderRequestDto
    {
        [JsonProperty("orderDate")]
        public string OrderDate { get; set; }

        [JsonProperty("orderCode")]
        public string OrderCode { get; set; }

        [JsonProperty("customerCode")]
        public string CustomerCode { get; set; }

        [JsonProperty("projectCode")]
        public string ProjectCode { get; set; }

        [JsonProperty("line")]
        public string Line { get; set; }

        [JsonProperty("country")]
        public string Country { get; set; }
    }
}

/*
 * One cancellation reason: reasonCode maps to IdCause and reasonDescription to Description, both
 * kept as strings.
 */
using Newtonsoft.Json;

namespace Infraestructure.Concreto.DTO.Response
{
    public class OrderCancelCausesDTO
    {
        [JsonProperty("reasonDescription")]
        public string Description { get; set; }        
        [JsonProperty("reasonCode")]
        public string IdCause { get; set; }
    }
}

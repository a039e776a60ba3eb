/*
 * Reply with two string fields read from the Spanish keys Aplica and Cantidad, with no numeric or
 * boolean conversion.
 */
using Newtonsoft.Json;

namespace Infraestructure.Concreto.DTO.Response
{
    public class GetPayBombResponseDTO
    {
        [JsonProperty("Aplica")]
        public string Apply { get; set; }
        
        [JsonProperty("Cantidad")]
        public string Quantity { get; set; }
    }
}

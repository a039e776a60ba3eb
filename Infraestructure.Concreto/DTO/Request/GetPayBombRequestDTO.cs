/*
 * Request body whose English-named string properties serialize under the Spanish keys in their
 * JsonProperty attributes, so the wire contract lives in those attributes rather than in the
 * property names.
 */
using Newtonsoft.Json;

namespace Infraestructure.Concreto.DTO.Request
{
    public class GetPayBombRequestDTO
    {
        [JsonProperty("Fecha")]
        public string Date { get; set; }

        [JsonProperty("Hora")]
        public string Hour { get; set; }

        [JsonProperty("CodObra")]
        public string ProjectCode { get; set; }

        [JsonProperty("CodCliente")]
        public string ClientCode { get; set; }
        
        [JsonProperty("Pedido")]
        public string Order { get; set; }
    }
}

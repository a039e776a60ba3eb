/*
 * Requests products by country and project id, sent as country and projectId.
 */
using Newtonsoft.Json;

namespace Infraestructure.Concreto.DTO.Product
{
    public class ProductsMelviraRequestDTO
    {
        [JsonProperty("country")]
        public string Country { get; set; }
        [JsonProperty("projectId")]
        public string ProjectId { get; set; }

    }
}

/*
 * Describes one product entry with code, name, a combined code-and-name string, item type, minimum
 * quantity, psi and slump. Every field, the numeric-looking ones included, is a string, so callers
 * must parse them.
 */
using Newtonsoft.Json;

namespace Infraestructure.Concreto.DTO.Product
{
    public class ProductsMelviraResponseDTO
    {
        [JsonProperty("code")]
        public string Code { get; set; }
        [JsonProperty("codeAndName")]
        public string CodeAndName { get; set; }
        [JsonProperty("itemType")]
        public string ItemType { get; set; }
        [JsonProperty("minQuantity")]
        public string MinQuantity { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("psi")]
        public string Psi { get; set; }
        [JsonProperty("slump")]
        public string Slump { get; set; }

    }
}

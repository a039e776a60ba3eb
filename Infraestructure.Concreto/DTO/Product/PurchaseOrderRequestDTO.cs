/*
 * Looks up a purchase order by job code and product code.
 */
using Newtonsoft.Json;

namespace Infraestructure.Concreto.DTO.Product
{
    public class PurchaseOrderRequestDTO
    {
        [JsonProperty("jobCode")]
        public string JobCode { get; set; }
        [JsonProperty("productCode")]
        public string ProductCode { get; set; }

    }
}

/*
 * Confirmation request body in which Quantity is the only non-string member, so it serializes as a
 * JSON number and is 0 when unset, while unset strings go out as null.
 */
using Newtonsoft.Json;

namespace Infraestructure.Concreto.DTO.Request
{
    public class OrderConfirmRequestDTO
    {
        public string Comments { get; set; }
        [JsonProperty("Order_Code")]
        public string OrderCode { get; set; }        
        [JsonProperty("Order_Date")]
        public string OrderDate { get; set; }
        [JsonProperty("Product_Name")]
        public string Product { get; set; }
        [JsonProperty("Project_Code")]
        public string ProjectCode { get; set; }
        public string Lines { get; set; }
        public string Sequence { get; set; }
        public decimal Quantity { get; set; }
        public string Time { get; set; }
    }
}

/*
 * Carries a modification request that sends current and new values side by side. CurrentQuantity
 * and NewQuantity map to oldOrderQuantity and orderQuantity, and CurrentPO and NewPurchaseOrder
 * map to oldPO and po.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Infraestructure.Concreto.DTO.Order
{
    public class ConfirmModifyRequestDto
    {
        [JsonProperty("typeApp")]
        public string TypeApp { get; set; }

        [JsonProperty("option")]
        public string Option { get; set; }

        [JsonProperty("date")]
        public string Date { get; set; }

        /// <summary>
        /// Load sizes as whole numbers, unlike the decimal arrays in the confirmation DTOs.
        /// </summary>
        [JsonProperty("loadSized")]
        public List<int> LoadSized { get; set; }

        [JsonProperty("token")]
        public string Token { get; set; }

        /// <summary>
        /// Sent as an integer, not a boolean, under the key cancelled.
        /// </summary>
        [JsonProperty("cancelled")]
        public int Cancelled { get; set; }

        [JsonProperty("country")]
        public string Country { get; set; }

        [JsonProperty("oldOrderQuantity")]
        public decimal CurrentQuantity { get; set; }

        [JsonProperty("orderQuantity")]
        public decimal NewQuantity { get; set; }

        [JsonProperty("oldPO")]
        public string CurrentPO { get; set; }

        [JsonProperty("po")]
        public string NewPurchaseOrder { get; set; }
    }
}

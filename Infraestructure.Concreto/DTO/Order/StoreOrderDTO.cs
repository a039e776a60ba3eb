/*
 * Carries the data for storing an order: project, product, quantity and delivery date, and the
 * chosen use, spacing, delivery and pour method. It also holds flags for adjustment, single trip
 * and pump, and a nested RequestSegmentacionDTO under dateAndHours.
 */
using Infraestructure.Concreto.DTO.Order.Festive;
using Newtonsoft.Json;

namespace Infraestructure.Concreto.DTO.Order
{
    public class StoreOrderDTO
    {
        /// <summary>
        /// Quantity and adjustment quantity are both carried as strings.
        /// </summary>
        [JsonProperty("adjustmentQuantity")]
        public string AdjustQuantity { get; set; }
        /// <summary>
        /// Several C# names differ from the keys: Date maps to deliveryDate, ProductId to
        /// productCode, ProjectId to projectCode and SelectCode to selectedUse.
        /// </summary>
        [JsonProperty("deliveryDate")]
        public string Date { get; set; }
        [JsonProperty("productCode")]
        public string ProductId { get; set; }
        [JsonProperty("projectCode")]
        public string ProjectId { get; set; }
        [JsonProperty("quantity")]
        public string Quantity { get; set; }
        [JsonProperty("requiredAdjustment")]
        public bool RequireAdjust { get; set; }
        [JsonProperty("selectedDelivery")]
        public string SelectDelivery { get; set; }

        [JsonProperty("selectedSpacing")]
        public string SelectedSpacing { get; set; }

        [JsonProperty("selectedUse")]
        public string SelectCode { get; set; }
        [JsonProperty("source")]
        public string Source { get; set; }
        [JsonProperty("uniqueTrip")]
        public bool UniqueTrip { get; set; }
        [JsonProperty("useBomb")]
        public bool UseBomb { get; set; }
        [JsonProperty("maxDate")]
        public string MaxDate { get; set; }

        [JsonProperty("dateAndHours")]
        public RequestSegmentacionDTO DateAndHours { get; set; }

        [JsonProperty("selectedPourMethod")]
        public string SelectedPourMethod { get; set; }
    }
}

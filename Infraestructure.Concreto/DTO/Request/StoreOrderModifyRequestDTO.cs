/*
 * Body for storing an order modification, written with camelCase keys through Newtonsoft.
 * ModelHour is the same Base.Infraestructure.DTO.ConsultOrder type used by
 * ConsultOrderResponseDTO, so a consulted order's hour model can be assigned straight into this
 * request. Both the new and the previous quantity and purchase order number travel together.
 */
using Base.Infraestructure.DTO.ConsultOrder;
using Newtonsoft.Json;

namespace Infraestructure.Concreto.DTO.Request
{
    public class StoreOrderModifyRequestDto
    {
        [JsonProperty("typeApp")]
        public string TypeApp { get; set; }
        [JsonProperty("isResidentialClient")]
        public bool IsResidentialClient { get; set; }
        [JsonProperty("orderCode")]
        public string OrderCode { get; set; }
        [JsonProperty("line")]
        public string Line { get; set; }
        [JsonProperty("productCode")]
        public string ProductCode { get; set; }
        [JsonProperty("productName")]
        public string ProductName { get; set; }
        [JsonProperty("usageCode")]
        public string UsageCode { get; set; }
        [JsonProperty("mixUsageName")]
        public string MixUsageName { get; set; }
        [JsonProperty("orderDate")]
        public string OrderDate { get; set; }
        [JsonProperty("deliveryDateText")]
        public string DeliveryDateText { get; set; }
        /// <summary>
        /// Delivery date and start time are each sent twice, as a plain value and as a *Text
        /// variant. All are strings, and no format is enforced here.
        /// </summary>
        [JsonProperty("deliveryDate")]
        public string DeliveryDate { get; set; }
        [JsonProperty("starTime")]
        public string StarTime { get; set; }
        [JsonProperty("starTimeText")]
        public string StarTimeText { get; set; }
        [JsonProperty("modelHour")]
        public ModelHour ModelHour { get; set; }
        /// <summary>
        /// OrderQuantity and OldOrderQuantity are decimals, so fractional quantities keep their
        /// precision on the wire.
        /// </summary>
        [JsonProperty("orderQuantity")]
        public decimal OrderQuantity { get; set; }
        [JsonProperty("orderAdjustment")]
        public string OrderAdjustment { get; set; }
        [JsonProperty("projectName")]
        public string ProjectName { get; set; }
        [JsonProperty("projectCode")]
        public string ProjectCode { get; set; }
        /// <summary>
        /// TruckSpacing and HoldOnQuantity are ints here, but ConsultOrderResponseDTO exposes
        /// holdOnQuantity as a string, so a value copied across needs parsing.
        /// </summary>
        [JsonProperty("truckSpacing")]
        public int TruckSpacing { get; set; }
        [JsonProperty("holdOnQuantity")]
        public int HoldOnQuantity { get; set; }
        [JsonProperty("userCreator")]
        public string UserCreator { get; set; }
        [JsonProperty("userEmail")]
        public string UserEmail { get; set; }
        /// <summary>
        /// ServiceCode is a bool, so it serializes as JSON true or false, not as a code string.
        /// </summary>
        [JsonProperty("serviceCode")]
        public bool ServiceCode { get; set; }
        [JsonProperty("avaliable")]
        public bool Avaliable { get; set; }
        [JsonProperty("country")]
        public string Country { get; set; }
        [JsonProperty("po")]
        public string PONumber { get; set; }
        [JsonProperty("orderComments")]
        public string OrderComments { get; set; }
        [JsonProperty("pourMethod")]
        public string SelectedPourMethod { get; set; }
        [JsonProperty("oldPO")]
        public string OldPO { get; set; }
        [JsonProperty("oldOrderQuantity")]
        public decimal OldOrderQuantity { get; set; }
    }
}

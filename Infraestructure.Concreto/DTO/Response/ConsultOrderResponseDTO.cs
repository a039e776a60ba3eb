/*
 * Shape of one order returned by an order lookup, read by Newtonsoft from camelCase keys. Several
 * members are typed object, so Newtonsoft fills them with whatever token arrives, typically a
 * JObject, JArray or primitive, and callers must check the runtime type. These are
 * associatedProductsWithCode, ultimoEstado, pouringMethod, customerCode and
 * informationClientResidential. ModelHour and AssociatedProducts come from
 * Base.Infraestructure.DTO.ConsultOrder.
 */
using Base.Infraestructure.DTO.ConsultOrder;
using Newtonsoft.Json;
using System;

namespace Infraestructure.Concreto.DTO.Response
{
    public class ConsultOrderResponseDTO
    {
        /// <summary>
        /// HoldOnQuantity and Quantity are strings here, unlike the numeric counterparts in
        /// StoreOrderModifyRequestDto.
        /// </summary>
        [JsonProperty("holdOnQuantity")]
        public string HoldOnQuantity { get; set; }
        [JsonProperty("modelHour")]
        public ModelHour ModelHour { get; set; }
        [JsonProperty("associatedProductsWithCode")]
        public object AssociatedProductsWithCode { get; set; }
        [JsonProperty("contactName")]
        public string ContactName { get; set; }
        [JsonProperty("contactPhone")]
        public string ContactPhone { get; set; }
        [JsonProperty("userCreator")]
        public string UserCreator { get; set; }
        [JsonProperty("comments")]
        public string Comments { get; set; }
        [JsonProperty("pourRate")]
        public string PourRate { get; set; }
        /// <summary>
        /// LastStatus is read from the Spanish key ultimoEstado, the only non-English key in this
        /// type.
        /// </summary>
        [JsonProperty("ultimoEstado")]
        public object LastStatus { get; set; }
        [JsonProperty("status")]
        public string Status { get; set; }
        [JsonProperty("slump")]
        public string Slump { get; set; }
        [JsonProperty("poNumber")]
        public string PoNumber { get; set; }
        [JsonProperty("pouringMethod")]
        public object PouringMethod { get; set; }
        /// <summary>
        /// TruckSpacingsMins is a non-nullable int, so a JSON null here makes deserialization
        /// throw.
        /// </summary>
        [JsonProperty("truckSpacingsMins")]
        public int TruckSpacingsMins { get; set; }
        [JsonProperty("customerCode")]
        public object CustomerCode { get; set; }
        [JsonProperty("orderCode")]
        public string OrderCode { get; set; }
        /// <summary>
        /// OrderDate and ScheduleFor are DateTime, so Newtonsoft parses the incoming text and
        /// throws on a value it cannot read as a date; a missing key leaves DateTime.MinValue.
        /// </summary>
        [JsonProperty("orderDate")]
        public DateTime OrderDate { get; set; }
        [JsonProperty("address")]
        public string Address { get; set; }
        [JsonProperty("projectCode")]
        public string ProjectCode { get; set; }
        [JsonProperty("projectName")]
        public string ProjectName { get; set; }
        [JsonProperty("productDescription")]
        public string ProductDescription { get; set; }
        [JsonProperty("productCode")]
        public string ProductCode { get; set; }
        [JsonProperty("lines")]
        public string Lines { get; set; }
        [JsonProperty("multiLine")]
        public bool IsMultiLine { get; set; }
        [JsonProperty("scheduleFor")]
        public DateTime ScheduleFor { get; set; }
        [JsonProperty("productUsage")]
        public string ProductUsage { get; set; }
        [JsonProperty("plantCode")]
        public string PlantCode { get; set; }
        [JsonProperty("plantName")]
        public string PlantName { get; set; }
        [JsonProperty("quantity")]
        public string Quantity { get; set; }
        /// <summary>
        /// AssociatedProducts is strongly typed, while AssociatedProductsWithCode above stays an
        /// untyped object.
        /// </summary>
        [JsonProperty("associatedProducts")]
        public AssociatedProducts AssociatedProducts { get; set; }
        [JsonProperty("isResidential")]
        public bool IsResidential { get; set; }
        [JsonProperty("informationClientResidential")]
        public object InformationClientResidential { get; set; }
        [JsonProperty("bomb")]
        public bool Bomb { get; set; }
        [JsonProperty("avaliable")]
        public bool Avaliable { get; set; }
    }
}

/*
 * Header of one order in the order list, holding the order's identifiers, product, project,
 * delivery date, status, trip counts and the flags that gate user actions. Many property names
 * differ from their JSON keys, so the JsonProperty attribute, not the property name, is the
 * contract.
 */
using System;
using Newtonsoft.Json;

namespace Infraestructure.Concreto.DTO.Response
{
    public class OrderHeaderResponseDTO
    {
        [JsonProperty("adjustment")]
        public string SnAdjust { get; set; }
        /// <summary>
        /// The four allow* keys become ShowButton* properties, which are false when the key is
        /// absent.
        /// </summary>
        [JsonProperty("allowCancel")]
        public bool ShowButtonCancel { get; set; }
        [JsonProperty("allowClaim")]
        public bool ShowButtonClaim { get; set; }
        [JsonProperty("allowConfirm")]
        public bool ShowButtonConfirm { get; set; }
        [JsonProperty("allowModify")]
        public bool ShowButtonModify { get; set; }
        [JsonProperty("clientCode")]
        public string ClientCode { get; set; }
        [JsonProperty("clientName")]
        public string ClientName { get; set; }
        [JsonProperty("deliveryDate")]
        public DateTime Date { get; set; }
        /// <summary>
        /// Trip counts are doubles, TotalQuantityDispatch is a decimal and TotalOrderQuantity is a
        /// string, so arithmetic across them needs conversion.
        /// </summary>
        [JsonProperty("madeTrips")]
        public double DispatchesMade {get; set;}
        [JsonProperty("scheduledTrips")]
        public double TotalDispatchNumber { get; set; }
        [JsonProperty("orderLine")]
        public string OrderLine { get; set; }
        [JsonProperty("orderNumber")]
        public string OrderNumber { get; set; }
        [JsonProperty("productCode")]
        public string ProductCode { get; set; }
        [JsonProperty("productName")]
        public string ProductName { get; set; }
        [JsonProperty("productUse")]
        public string Use { get; set; }
        [JsonProperty("projectCode")]
        public string ProjectCode { get; set; }
        [JsonProperty("projectName")]
        public string ProjectName { get; set; }
        [JsonProperty("quantityDispatched")]
        public decimal TotalQuantityDispatch { get; set; }
        [JsonProperty("quantityRequired")]
        public string TotalOrderQuantity { get; set; }
        /// <summary>
        /// OrderId is a bool bound to showModal, not an identifier value.
        /// </summary>
        [JsonProperty("showModal")]
        public bool OrderId { get; set; }
        [JsonProperty("startTime")]
        public string InitHour { get; set; }
        [JsonProperty("statusEnum")]
        public int StateEnum { get; set; }
        [JsonProperty("statusName")]
        public string State { get; set; }
        [JsonProperty("totalLinesNumber")]
        public string NumberLines { get; set; }
        /// <summary>
        /// Interval receives the truckSapcing key exactly as it is spelled.
        /// </summary>
        [JsonProperty("truckSapcing")]
        public string Interval { get; set; }
        [JsonProperty("type")]
        public string Type { get; set; }        
    }
}

/*
 * Models one option as held in an OptionGroupDTO list. It carries an id, a type and its name, date
 * strings, start and end times, duration, spacing, price and quantity. It also holds flags that
 * enable confirming and entering a purchase order, plus its list of LoadDTO loads.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Infraestructure.Concreto.DTO.Order
{
    public class OptionDTO
    {
        [JsonProperty("dateString")]
        public string Date { get; set; }
        [JsonProperty("deliveryDate")]
        public string DeliveryDate { get; set; }
        [JsonProperty("duration")]
        public string Duration { get; set; }
        [JsonProperty("enabledConfirm")]
        public bool EnabledConfirm { get; set; }
        [JsonProperty("enabledPO")]
        public bool EnabledPO { get; set; }
        [JsonProperty("endTimeString")]
        public string EndTimeString { get; set; }
        [JsonProperty("id")]
        public int OptionId { get; set; }
        [JsonProperty("message")]
        public string Message { get; set; }
        /// <summary>
        /// An int here, while other order DTOs carry OrderCode as a string. A JSON value containing
        /// non-digits will therefore fail to deserialize.
        /// </summary>
        [JsonProperty("orderCode")]
        public int OrderCode { get; set; }
        [JsonProperty("price")]
        public decimal Price { get; set; }
        /// <summary>
        /// A double, while Price is a decimal.
        /// </summary>
        [JsonProperty("quantity")]
        public double Quantity { get; set; }
        [JsonProperty("spacing")]
        public string Spacing { get; set; }
        [JsonProperty("startTimeString")]
        public string StartTimeString { get; set; }
        [JsonProperty("type")]
        public int Type { get; set; }
        [JsonProperty("typeName")]
        public string TypeName { get; set; }

        [JsonProperty("loads")]
        public List<LoadDTO> LoadList { get; set; }



    }
}

/*
 * Holds the reply to a modification: the new order code and date as strings, and the new start
 * time, which Newtonsoft.Json parses into a DateTime.
 */
using System;
using Newtonsoft.Json;

namespace Infraestructure.Concreto.DTO.Order
{
    public class ConfirmModifyResponseDto
    {
        [JsonProperty("newOrderCode")]
        public string NewOrderCode { get; set; }
        [JsonProperty("newOrderDate")]
        public string NewOrderDate { get; set; }
        [JsonProperty("newStartTime")]
        public DateTime NewStartTime { get; set; }
        [JsonProperty("message")]
        public string Message { get; set; }
    }
}

/*
 * Groups the options for one delivery date, which Newtonsoft.Json parses into a DateTime,
 * alongside a waiting-plant flag and its message.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Infraestructure.Concreto.DTO.Order
{
    public class OptionGroupDTO
    {
        [JsonProperty("deliveryDate")]
        public DateTime DeliverDate { get; set; }
        [JsonProperty("waitingPlant")]
        public bool WaitingPlant { get; set; }
        [JsonProperty("waitingPlantMessage")]
        public string WaitingPlantMessage { get; set; }

        [JsonProperty("options")]
        public List<OptionDTO> OptionList { get; set; }
    }
}

/*
 * Carries the current contingency state: its id, status, module, event number, modification date
 * and duration in hours and minutes.
 */
using Newtonsoft.Json;

namespace Infraestructure.Concreto.DTO.Order.Contingency
{
    public class ContingencyStateResponseDTO
    {
        /// <summary>
        /// Every value is a string, the hours and minutes included, and must be parsed before use.
        /// </summary>
        [JsonProperty("hoursContingency")]
        public string HoursContingency { get; set; }
        [JsonProperty("idState")]
        public string IdState { get; set; }
        [JsonProperty("minsContingency")]
        public string MinsContingency { get; set; }
        [JsonProperty("modifiedDate")]
        public string ModifiedDate { get; set; }
        [JsonProperty("module")]
        public string Module { get; set; }
        [JsonProperty("numEvent")]
        public string NumEvent { get; set; }
        [JsonProperty("status")]
        public string Status { get; set; }
    }
}

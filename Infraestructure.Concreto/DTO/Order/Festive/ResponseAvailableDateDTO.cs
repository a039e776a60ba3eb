/*
 * Pairs one date string with its hours, given as a ResponseHourSegmentationDTO.
 */
using Newtonsoft.Json;

namespace Infraestructure.Concreto.DTO.Order.Festive
{
    public class ResponseAvailableDateDTO
    {
        [JsonProperty("date")]
        public string Date { get; set; }

        [JsonProperty("hours")]
        public ResponseHourSegmentationDTO Hours { get; set; }
    }
}

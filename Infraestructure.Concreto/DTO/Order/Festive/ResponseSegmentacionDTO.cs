using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Infraestructure.Concreto.DTO.Order.Festive
{
    /// <summary>
    /// Dates that can be chosen for an order: the available days with their hours, the range, and
    /// the blocked days (holidays) as date strings.
    /// </summary>
    public class ResponseSegmentacionDTO
    {
        [JsonProperty("availableDates")]
        public List<ResponseAvailableDateDTO> AvailableDates { get; set; }

        [JsonProperty("minDate")]
        public DateTime MinDate { get; set; }

        [JsonProperty("maxDate")]
        public DateTime MaxDate { get; set; }

        [JsonProperty("notAvailableDates")]
        public List<string> NotAvailableDates { get; set; } = new List<string>();
    }
}

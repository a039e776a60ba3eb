/*
 * Maps a reply object whose keys hour0 to hour23 each hold a list of time strings for that hour of
 * the day, with one property per key. The times are kept as text and are not parsed.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Infraestructure.Concreto.DTO.Order.Festive
{
    /// <summary>
    /// Times offered for each hour of the day, one property per hour from 0 to 23.
    /// </summary>
    public class ResponseHourSegmentationDTO
    {
        /// <summary>
        /// Because the property names are fixed, reading hour n needs a switch or reflection. No
        /// list has an initializer, so a key missing from the reply leaves its property null rather
        /// than empty, and callers must check before iterating.
        /// </summary>
        [JsonProperty("hour0")]
        public List<string> Hour0 { get; set; }

        [JsonProperty("hour1")]
        public List<string> Hour1 { get; set; }

        [JsonProperty("hour2")]
        public List<string> Hour2 { get; set; }

        [JsonProperty("hour3")]
        public List<string> Hour3 { get; set; }

        [JsonProperty("hour4")]
        public List<string> Hour4 { get; set; }

        [JsonProperty("hour5")]
        public List<string> Hour5 { get; set; }

        [JsonProperty("hour6")]
        public List<string> Hour6 { get; set; }

        [JsonProperty("hour7")]
        public List<string> Hour7 { get; set; }

        [JsonProperty("hour8")]
        public List<string> Hour8 { get; set; }

        [JsonProperty("hour9")]
        public List<string> Hour9 { get; set; }

        [JsonProperty("hour10")]
        public List<string> Hour10 { get; set; }

        [JsonProperty("hour11")]
        public List<string> Hour11 { get; set; }

        [JsonProperty("hour12")]
        public List<string> Hour12 { get; set; }

        [JsonProperty("hour13")]
        public List<string> Hour13 { get; set; }

        [JsonProperty("hour14")]
        public List<string> Hour14 { get; set; }

        [JsonProperty("hour15")]
        public List<string> Hour15 { get; set; }

        [JsonProperty("hour16")]
        public List<string> Hour16 { get; set; }

        [JsonProperty("hour17")]
        public List<string> Hour17 { get; set; }

        [JsonProperty("hour18")]
        public List<string> Hour18 { get; set; }

        [JsonProperty("hour19")]
        public List<string> Hour19 { get; set; }

        [JsonProperty("hour20")]
        public List<string> Hour20 { get; set; }

        [JsonProperty("hour21")]
        public List<string> Hour21 { get; set; }

        [JsonProperty("hour22")]
        public List<string> Hour22 { get; set; }

        /// <summary>
        /// Last hour of the day; a key such as hour24 would have no property, and Newtonsoft.Json
        /// ignores unknown members by default.
        /// </summary>
        [JsonProperty("hour23")]
        public List<string> Hour23 { get; set; }
    }
}

/*
 * Describes one load, with every field a string. Two JSON keys differ from the C# names:
 * initialTimeString fills TimeAtJob and intervals fills Interval.
 */
using Newtonsoft.Json;

namespace Infraestructure.Concreto.DTO.Order
{
    public class LoadDTO
    {
        [JsonProperty("initialTimeString")]
        public string TimeAtJob { get; set; }
        [JsonProperty("intervals")]
        public string Interval { get; set; }
        [JsonProperty("loadSize")]
        public string LoadSize { get; set; }
        [JsonProperty("mixerCode")]
        public string MixerCode { get; set; }
    }
}

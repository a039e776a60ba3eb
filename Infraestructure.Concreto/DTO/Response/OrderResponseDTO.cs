/*
 * Pairs one order header with its loads; the JSON key loads fills the Details list.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Infraestructure.Concreto.DTO.Response
{
    public class OrderResponseDTO
    {
        [JsonProperty("header")]
        public OrderHeaderResponseDTO Header { get; set; }
        [JsonProperty("loads")]
        public List<OrderDetailResponseDTO> Details { get; set; }
    }
}

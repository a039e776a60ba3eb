/*
 * One result of the order list query: Orders is filled from the orders key and Total from
 * totalRegisters as an int.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Infraestructure.Concreto.DTO.Response
{
    public class OrderMainResponseDTO
    {
        [JsonProperty("orders")]
        public List<OrderResponseDTO> Orders { get; set; }
        [JsonProperty("totalRegisters")]
        public int Total { get; set; }
    }
}

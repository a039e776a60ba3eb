/*
 * Describes a usage type with code, descriptions, version and update date. The date stays a string
 * here, unlike the DateTime in PourMethodResponseDTO.
 */
using Newtonsoft.Json;
using System;

namespace Infraestructure.Concreto.DTO.Product
{
    public class TypeUseResponseDTO
    {
        [JsonProperty("code")]
        public string Code { get; set; }
        [JsonProperty("description")]
        public string Description { get; set; }
        [JsonProperty("shortDescription")]
        public string ShortDescription { get; set; }
        [JsonProperty("updateDate")]
        public string UpdateDate { get; set; }
        [JsonProperty("version")]
        public string Version { get; set; }
    }
}

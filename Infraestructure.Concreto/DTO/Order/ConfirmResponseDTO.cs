/*
 * Describes the result of a confirmation as flat JSON fields. Creation date, order status,
 * sequence and transaction are strings, alongside an email, a nit, a base URL and a qualification
 * URL.
 */
using Newtonsoft.Json;

namespace Infraestructure.Concreto.DTO.Order
{
    public class ConfirmResponseDTO
    {
        [JsonProperty("creationDate")]
        public string CreationDate { get; set; }
        [JsonProperty("email")]
        public string Email { get; set; }
        /// <summary>
        /// Bound to isQualification; the C# name drops the "is" prefix.
        /// </summary>
        [JsonProperty("isQualification")]
        public bool Qualification { get; set; }
        [JsonProperty("message")]
        public string Message { get; set; }
        [JsonProperty("nit")]
        public string Nit { get; set; }
        [JsonProperty("orderStatus")]
        public string OrderStatus { get; set; }
        [JsonProperty("sequence")]
        public string Sequence { get; set; }
        [JsonProperty("transaction")]
        public string Transaction { get; set; }
        [JsonProperty("urlBase")]
        public string UrlBase { get; set; }
        [JsonProperty("urlQualification")]
        public string UrlQualification { get; set; }

    }
}

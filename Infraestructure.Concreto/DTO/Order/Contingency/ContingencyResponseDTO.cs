using Newtonsoft.Json;

namespace Infraestructure.Concreto.DTO.Order.Contingency
{
    /// <summary>
    /// Envelope of the contingency services: Message tells whether the call failed, Data holds the
    /// result.
    /// </summary>
    public class ContingencyResponseDTO<T>
    {
        [JsonProperty("message")]
        public ContingencyMessageDTO Message { get; set; }

        [JsonProperty("data")]
        public T Data { get; set; }
    }

    /// <summary>
    /// Error is true when the contingency call failed; Message then explains why.
    /// </summary>
    public class ContingencyMessageDTO
    {
        [JsonProperty("error")]
        public bool Error { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }
    }
}

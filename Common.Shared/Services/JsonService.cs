/*
 * Implements IJsonService over Newtonsoft.Json. Serialize writes indented JSON that omits
 * null-valued members.
 */
namespace Common.Shared.Services
{
    using Newtonsoft.Json;

    public class JsonService : IJsonService
    {
        /// <summary>
        /// Expression-bodied, so each access builds a new settings object; Deserialize does not use
        /// it and runs with default settings.
        /// </summary>
        private JsonSerializerSettings _settings => new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };

        public T Deserialize<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        public string Serialize(object _object)
        {
            return JsonConvert.SerializeObject(_object, Formatting.Indented, _settings);
        }
    }
}

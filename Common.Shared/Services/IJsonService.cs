/*
 * Contract for turning objects into JSON text and back.
 */
namespace Common.Shared.Services
{
    public interface IJsonService
    {
        T Deserialize<T>(string json);
        string Serialize(object _object);
    }
}

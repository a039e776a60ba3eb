/*
 * Sends JSON requests to the web services over one shared HttpClient and turns the JSON replies
 * into objects with Newtonsoft.Json. Each public call builds its request with Request, which
 * resolves relative paths against the base address and attaches an optional Bearer or Basic
 * header. It then hands the request to SendAsync, which disposes it, checks the status when asked
 * and deserializes the body into T. DownloadAsync goes through Request the same way but passes the
 * buffered response to a callback instead.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Common.Base.Dependencies.Handlers;
using Common.Base.Dependencies.Networking;
using Common.Base.Dependencies.Preferences;
using Common.Base.Exceptions;
using Newtonsoft.Json;

namespace Infraestructure.Base.Networking
{
    /// <summary>
    /// Cliente HTTP de los servicios web: JSON de entrada y salida, token Bearer o autenticación
    /// básica. Cuando la variable de entorno PELSATO_API_URL existe, toda llamada va a esa
    /// dirección conservando la ruta.
    /// </summary>
    public class ApiClient : IDisposable
    {
        public const string ApiUrlVariable = "PELSATO_API_URL";

        /// <summary>
        /// Static, so every ApiClient instance, including those created per call by the
        /// repositories, reuses the same HttpClient and its connections.
        /// </summary>
        private static readonly HttpClient _httpClient = new HttpClient();

        private readonly string _baseUrl;

        public ApiClient(string baseUrl, INetworkDependency networkDependency, IUserPreferencesDependency userPreferences, ITlsClientHandler tlsClientHandler)
        {
            // A non-empty value of the ApiUrlVariable environment variable replaces the base
            // address passed in; an empty value counts as unset.
            var overrideUrl = Environment.GetEnvironmentVariable(ApiUrlVariable);
            _baseUrl = string.IsNullOrEmpty(overrideUrl) ? baseUrl : overrideUrl;
            // Guarantees a trailing slash so Request can append relative paths directly, giving
            // base + "/" + "api/x" instead of the two parts run together.
            if (!_baseUrl.EndsWith("/"))
            {
                _baseUrl += "/";
            }
        }

        public Task<T> GETAsync<T>(string url, string token, bool authorize)
        {
            return SendAsync<T>(Request(HttpMethod.Get, url, null, Bearer(token, authorize)), true);
        }

        public Task<T> POSTAsync<T>(string url, object body, string token, bool authorize)
        {
            return SendAsync<T>(Request(HttpMethod.Post, url, body, Bearer(token, authorize)), true);
        }

        /// <summary>
        /// Como POSTAsync, pero lee la respuesta aunque su estado HTTP sea de error, porque el
        /// servicio devuelve en ella su mensaje.
        /// </summary>
        public Task<T> POSTAsyncExec<T>(string url, object body, string token, bool authorize)
        {
            return SendAsync<T>(Request(HttpMethod.Post, url, body, Bearer(token, authorize)), false);
        }

        public Task<T> POSTAsyncAuthBasic<T>(string url, object body, string user, string password, bool authorize)
        {
            var credentials = Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + password));
            var authorization = authorize ? new AuthenticationHeaderValue("Basic", credentials) : null;
            return SendAsync<T>(Request(HttpMethod.Post, url, body, authorization), true);
        }

        /// <summary>
        /// Descarga un archivo y entrega la respuesta a quien lo pidió.
        /// </summary>
        public async Task DownloadAsync(string url, string token, Func<HttpResponseMessage, CancellationToken, Task> onDownloaded)
        {
            using (var cancel = new CancellationTokenSource())
            using (var response = await _httpClient.SendAsync(Request(HttpMethod.Get, url, null, Bearer(token, true)), cancel.Token))
            {
                if (!response.IsSuccessStatusCode)
                {
                    throw new WSErrorException();
                }
                // Buffers the whole body before the callback runs, so the callback reads complete
                // content; the response and token source are disposed once the callback's task
                // finishes.
                await response.Content.LoadIntoBufferAsync();
                await onDownloaded(response, cancel.Token);
            }
        }

        private static AuthenticationHeaderValue Bearer(string token, bool authorize)
        {
            // No header is sent when authorize is false or the token is null or empty, so those
            // cases behave like an anonymous call.
            return authorize && !string.IsNullOrEmpty(token) ? new AuthenticationHeaderValue("Bearer", token) : null;
        }

        private HttpRequestMessage Request(HttpMethod method, string url, object body, AuthenticationHeaderValue authorization)
        {
            // Addresses starting with "http" in any case, https included, are used as given;
            // anything else is appended to the base, so "api/x" becomes base + "api/x".
            var address = url.StartsWith("http", StringComparison.OrdinalIgnoreCase) ? url : _baseUrl + url;
            var request = new HttpRequestMessage(method, address);
            request.Headers.Authorization = authorization;
            if (body != null)
            {
                request.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            }
            return request;
        }

        private static async Task<T> SendAsync<T>(HttpRequestMessage request, bool requireSuccess)
        {
            using (request)
            using (var response = await _httpClient.SendAsync(request))
            {
                // The body is read before the status check, so when requireSuccess is false an
                // error reply's JSON still reaches the caller.
                var content = await response.Content.ReadAsStringAsync();
                if (requireSuccess && !response.IsSuccessStatusCode)
                {
                    throw new WSErrorException();
                }
                // An empty or whitespace body returns default(T): null for classes, false for
                // bool.
                return string.IsNullOrWhiteSpace(content) ? default(T) : JsonConvert.DeserializeObject<T>(content);
            }
        }

        public void Dispose()
        {
        }
    }
}

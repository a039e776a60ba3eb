/*
 * Calls the utility endpoints of the portal web service, creating one short-lived ApiClient per
 * call. The version lookup sends no Authorization header. Contact, account deletion and holiday
 * checks send the stored login token, and file downloads send the token from GetTokenConcreto.
 * Every call except the download returns the deserialized JSON reply, and a non-success status
 * throws WSErrorException.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Base.Infraestructure.DTO.Request.Utils;
using Base.Infraestructure.Repositories.Data;
using Common.Base.Dependencies.Handlers;
using Common.Base.Dependencies.Mapper;
using Common.Base.Dependencies.Networking;
using Common.Base.Dependencies.Preferences;
using Common.Base.Enum.Util;
using Infraestructure.Base.DTO.Response;
using Infraestructure.Base.Networking;
using Infraestructure.Base.Repositories.Base.WS;

namespace Base.Infraestructure.Repositories.WS
{
    /// <summary>
    /// Servicios web de utilidades del portal.
    /// </summary>
    public class WSUtilRepository : WsBaseRepository, IWSUtilRepository
    {
        private const string BaseUrl = "https://api.concrete-portal.example/";

        private readonly IUserPreferencesDependency _userPreferences;
        private readonly ITokenRepository _tokenRepository;

        public WSUtilRepository(INetworkDependency networkDependency, IMapperDependency mapperDependency, IUserPreferencesDependency userPreferences, ITokenRepository tokenRepository, ITlsClientHandler tlsClientHandler) : base(networkDependency, mapperDependency, tlsClientHandler)
        {
            _userPreferences = userPreferences;
            _tokenRepository = tokenRepository;
        }

        /// <summary>
        /// Versión publicada en la tienda para el sistema operativo dado.
        /// </summary>
        public async Task<string> FindCurrentVersionAsync(OSEnum os)
        {
            using (ApiClient apiClient = new ApiClient(BaseUrl, NetworkDependency, _userPreferences, TlsClientHandler))
            {
                // With authorize false no Authorization header is sent; the OSEnum value is
                // appended through ToString, which gives the member name.
                var response = await apiClient.GETAsync<ResponseDTO<string>>("col/portal/general//api/Version/GetCurrentVersion?os=" + os, null, false);
                return response.Data;
            }
        }

        public async Task<string> RequestContactAsync(RequestContactDTO request)
        {
            using (ApiClient apiClient = new ApiClient(BaseUrl, NetworkDependency, _userPreferences, TlsClientHandler))
            {
                // Returns the Data text, or null when the reply body is empty.
                var response = await apiClient.POSTAsync<ResponseDTO<string>>("col/portal/general//api/Contact/RequestContact", request, _tokenRepository.GetTokenLogin(), true);
                return response?.Data;
            }
        }

        public async Task<ResponseDTO<bool?>> DeleteAccountAsync(string password)
        {
            using (ApiClient apiClient = new ApiClient(BaseUrl, NetworkDependency, _userPreferences, TlsClientHandler))
            {
                // The password travels in the JSON body under the key Password; the whole
                // ResponseDTO is returned, so the caller reads the nullable result itself.
                return await apiClient.POSTAsync<ResponseDTO<bool?>>("col/portal/users//api/User/DeleteAccount", new { Password = password }, _tokenRepository.GetTokenLogin(), true);
            }
        }

        public async Task<bool> IsHoliday(DateTime date)
        {
            using (ApiClient apiClient = new ApiClient(BaseUrl, NetworkDependency, _userPreferences, TlsClientHandler))
            {
                // Only the date part is sent, as a four-digit year, two-digit month and two-digit
                // day, with the time dropped; an empty reply counts as false.
                return await apiClient.GETAsync<bool>("col/portal/general//api/Holiday/IsHoliday?date=" + date.ToString("yyyy-MM-dd"), _tokenRepository.GetTokenLogin(), true);
            }
        }

        /// <summary>
        /// Descarga el archivo de la dirección dada y entrega la respuesta al callback.
        /// </summary>
        public async Task StartDownloadFile(string url, Func<HttpResponseMessage, CancellationToken, Task> onDownloaded)
        {
            using (ApiClient apiClient = new ApiClient(BaseUrl, NetworkDependency, _userPreferences, TlsClientHandler))
            {
                // An absolute url is used as given rather than joined to BaseUrl, and the token
                // from GetTokenConcreto goes out as Bearer only when it is not empty.
                await apiClient.DownloadAsync(url, _tokenRepository.GetTokenConcreto(), onDownloaded);
            }
        }
    }
}

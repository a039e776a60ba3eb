/*
 * Calls the user endpoints of the portal web service, creating one short-lived ApiClient per call
 * over the shared HttpClient. The first four methods use the token given by the caller, while
 * RequestNitAccesWithUserNameAllApps sends the stored login token. The GET calls throw
 * WSErrorException on a non-success status. The two role calls use POSTAsyncExec, so an error
 * reply's body is still deserialized and returned.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Base.Infraestructure.DTO.Application;
using Base.Infraestructure.DTO.Response;
using Base.Infraestructure.Repositories.Data;
using Common.Base.Dependencies.Handlers;
using Common.Base.Dependencies.Mapper;
using Common.Base.Dependencies.Networking;
using Common.Base.Dependencies.Preferences;
using Infraestructure.Base.DTO.Application;
using Infraestructure.Base.DTO.Response;
using Infraestructure.Base.DTO.User;
using Infraestructure.Base.Networking;
using Infraestructure.Base.Repositories.Base.WS;

namespace Infraestructure.Base.Repositories.WS
{
    /// <summary>
    /// Servicios web del usuario del portal.
    /// </summary>
    public class WSUserRepository : WsBaseRepository, IWSUserRepository
    {
        private const string BaseUrl = "https://api.concrete-portal.example/";

        private readonly IUserPreferencesDependency _userPreferences;
        private readonly ITokenRepository _tokenRepository;

        public WSUserRepository(INetworkDependency networkDependency, IMapperDependency mapperDependency, IUserPreferencesDependency userPreferences, ITokenRepository tokenRepository, ITlsClientHandler tlsClientHandler) : base(networkDependency, mapperDependency, tlsClientHandler)
        {
            _userPreferences = userPreferences;
            _tokenRepository = tokenRepository;
        }

        public async Task<UserInfoResponseDTO> GetUserInfoAsync(string token)
        {
            using (ApiClient apiClient = new ApiClient(BaseUrl, NetworkDependency, _userPreferences, TlsClientHandler))
            {
                // Throws WSErrorException on a non-success status and returns null when the body
                // is empty.
                return await apiClient.GETAsync<UserInfoResponseDTO>("col/portal/users//api/User/GetUserInfo", token, true);
            }
        }

        public async Task<bool> VerifyTokenUserMobile(string token)
        {
            using (ApiClient apiClient = new ApiClient(BaseUrl, NetworkDependency, _userPreferences, TlsClientHandler))
            {
                // An empty body deserializes as default(bool), so the method reports false instead
                // of throwing.
                return await apiClient.GETAsync<bool>("col/portal/users//api/User/VerifyTokenUserMobile", token, true);
            }
        }

        public async Task<List<ApplicationInfoDTO>> GetApplications(string token)
        {
            using (ApiClient apiClient = new ApiClient(BaseUrl, NetworkDependency, _userPreferences, TlsClientHandler))
            {
                // A null or empty token sends no Authorization header, but the request still goes
                // out.
                return await apiClient.GETAsync<List<ApplicationInfoDTO>>("col/portal/users//api/Application/GetApplications", token, true);
            }
        }

        public async Task<ResponseDTO<List<CompanyRolesApplicationDTO>>> GetNitsRolesAllApps(string token)
        {
            using (ApiClient apiClient = new ApiClient(BaseUrl, NetworkDependency, _userPreferences, TlsClientHandler))
            {
                // The empty anonymous object is sent as the JSON body {}; an error status does not
                // throw, so callers must check the returned ResponseDTO.
                return await apiClient.POSTAsyncExec<ResponseDTO<List<CompanyRolesApplicationDTO>>>("col/portal/users//api/Role/GetNitsRolesAllApps", new { }, token, true);
            }
        }

        public async Task<ResponseDTO<string>> RequestNitAccesWithUserNameAllApps(string nit, List<RequestRoleForAppUserDTO> roles)
        {
            using (ApiClient apiClient = new ApiClient(BaseUrl, NetworkDependency, _userPreferences, TlsClientHandler))
            {
                // The anonymous object serializes with its property names as keys, Nit and Roles;
                // the stored login token is sent, not a caller-supplied one.
                return await apiClient.POSTAsyncExec<ResponseDTO<string>>("col/portal/users//api/Role/RequestNitAccesWithUserNameAllApps", new { Nit = nit, Roles = roles }, _tokenRepository.GetTokenLogin(), true);
            }
        }
    }
}

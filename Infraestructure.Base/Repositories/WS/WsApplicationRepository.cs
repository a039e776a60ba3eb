/*
 * Calls the application endpoint that verifies a NIT, through a short-lived ApiClient over the
 * shared HttpClient, authorized with the stored login token. The reply is returned even when the
 * service answers with an error status.
 */
using System.Threading.Tasks;
using Base.Infraestructure.DTO.Application;
using Base.Infraestructure.Repositories.Data;
using Common.Base.Dependencies.Handlers;
using Common.Base.Dependencies.Mapper;
using Common.Base.Dependencies.Networking;
using Common.Base.Dependencies.Preferences;
using Infraestructure.Base.DTO.Response;
using Infraestructure.Base.Networking;
using Infraestructure.Base.Repositories.Base.WS;

namespace Base.Infraestructure.Repositories.WS
{
    /// <summary>
    /// Servicios web de las aplicaciones del portal.
    /// </summary>
    public class WsApplicationRepository : WsBaseRepository, IWsApplicationRepository
    {
        private const string BaseUrl = "https://api.concrete-portal.example/";

        private readonly IUserPreferencesDependency _userPreferences;
        private readonly ITokenRepository _tokenRepository;

        public WsApplicationRepository(INetworkDependency networkDependency, IMapperDependency mapperDependency, IUserPreferencesDependency userPreferences, ITokenRepository tokenRepository, ITlsClientHandler tlsClientHandler) : base(networkDependency, mapperDependency, tlsClientHandler)
        {
            _userPreferences = userPreferences;
            _tokenRepository = tokenRepository;
        }

        /// <summary>
        /// Verifica que el NIT pertenezca a un cliente de la compañía.
        /// </summary>
        public async Task<ResponseDTO<VerifyNitResponseDTO>> VerifyNitAsync(VerifyNitRequestDTO request)
        {
            // A new ApiClient per call reads the base-address override from the environment each
            // time.
            using (ApiClient apiClient = new ApiClient(BaseUrl, NetworkDependency, _userPreferences, TlsClientHandler))
            {
                // POSTAsyncExec deserializes the reply even on an error status, so a failed
                // verification returns the service's ResponseDTO instead of throwing; an empty
                // body returns null.
                return await apiClient.POSTAsyncExec<ResponseDTO<VerifyNitResponseDTO>>("col/portal/users//api/Application/VerifyNit", request, _tokenRepository.GetTokenLogin(), true);
            }
        }
    }
}

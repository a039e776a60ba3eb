/*
 * Posts an alerts filter request with the concrete token and returns the deserialized
 * GeneralAlertsResponseDTO, keeping no state beyond its injected dependencies.
 */
using System.Threading.Tasks;
using Base.Infraestructure.Repositories.Data;
using Common.Base.Dependencies.Handlers;
using Common.Base.Dependencies.Mapper;
using Common.Base.Dependencies.Networking;
using Common.Base.Dependencies.Preferences;
using Infraestructure.Base.DTO.Request.Alerts;
using Infraestructure.Base.DTO.Response.Alerts;
using Infraestructure.Base.Networking;
using Infraestructure.Base.Repositories.Base.WS;

namespace Infraestructure.Concreto.Repositories.WS
{
    /// <summary>
    /// Fetches the alerts the app should display, authenticated with the concrete token.
    /// </summary>
    public class WsAlertsRepository : WsBaseRepository, IWsAlertsRepository
    {
        IUserPreferencesDependency _userPreferences;
        readonly ITokenRepository _infoTokenRepository;

        /// <summary>
        /// The constructor takes the token repository before the preferences, unlike the sibling
        /// repositories; this matters only to code that constructs it by hand.
        /// </summary>
        public WsAlertsRepository(INetworkDependency networkDependency, IMapperDependency mapperDependency,
                                ITokenRepository infoTokenRepository, IUserPreferencesDependency userPreferences, ITlsClientHandler tlsClientHandler)
                                : base(networkDependency, mapperDependency, tlsClientHandler)
        {
            _userPreferences = userPreferences;
            _infoTokenRepository = infoTokenRepository;
        }

        public async Task<GeneralAlertsResponseDTO> GetGeneralAlerts(GeneralAlertsRequestDTO request)
        {
            // The token is fetched into a local on each call, so this class holds no token of its
            // own.
            string TOKEN = _infoTokenRepository.GetTokenConcreto();
            using (ApiClient apiClient = new ApiClient("https://api.concrete-portal.example/", NetworkDependency, _userPreferences, TlsClientHandler))
            {
                // The result is returned as is, with no header check.
                return await apiClient.POSTAsync<GeneralAlertsResponseDTO>("col/concrete/alerts//api/Alert/GetAlertsToDisplayApp", request, TOKEN, true);
            }
        }
    }
}

/*
 * Posts usage events to the DataParty endpoint, authenticated with the stored login token. Each
 * call builds a short-lived ApiClient over the shared HttpClient and returns the Data field of the
 * reply.
 */
using System.Threading.Tasks;
using Base.Infraestructure.Repositories.Data;
using Common.Base.Dependencies.Handlers;
using Common.Base.Dependencies.Mapper;
using Common.Base.Dependencies.Networking;
using Common.Base.Dependencies.Preferences;
using Infraestructure.Base.DTO.DataParty;
using Infraestructure.Base.DTO.Response;
using Infraestructure.Base.Networking;
using Infraestructure.Base.Repositories.Base.WS;

namespace Infraestructure.Base.Repositories.WS
{
    /// <summary>
    /// Envía los eventos de uso al servicio de analítica de clientes.
    /// </summary>
    public class WSDataPartyRepository : WsBaseRepository
    {
        private const string BaseUrl = "https://api.concrete-portal.example/";

        private readonly IUserPreferencesDependency _userPreferences;
        private readonly ITokenRepository _tokenRepository;

        public WSDataPartyRepository(INetworkDependency networkDependency, IMapperDependency mapperDependency, IUserPreferencesDependency userPreferences, ITokenRepository tokenRepository, ITlsClientHandler tlsClientHandler) : base(networkDependency, mapperDependency, tlsClientHandler)
        {
            _userPreferences = userPreferences;
            _tokenRepository = tokenRepository;
        }

        public async Task<string> DataPartySendData(DataPartyDTO dataParty)
        {
            // The ApiClient is created per call and reads the base-address override from the
            // environment in its constructor, so a changed value takes effect on the next call.
            using (ApiClient apiClient = new ApiClient(BaseUrl, NetworkDependency, _userPreferences, TlsClientHandler))
            {
                var response = await apiClient.POSTAsync<ResponseDTO<string>>("col/portal/general//api/DataParty/SendData", dataParty, _tokenRepository.GetTokenLogin(), true);
                // An empty reply body gives a null response, and then null is returned; a
                // non-success status has already thrown WSErrorException.
                return response?.Data;
            }
        }
    }
}

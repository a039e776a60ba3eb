/*
 * Fetches the contingency status detail of order taking from the concrete service and keeps only
 * its header in memory, where StoredContingency exposes it to later readers.
 * SaveContingencyStatusDetail makes the call with the concrete token and hands the header to
 * SetStoreContingency, which other code can also call to set the value directly.
 */
using System.Threading.Tasks;
using Base.Infraestructure.Repositories.Data;
using Common.Base.Dependencies.Handlers;
using Common.Base.Dependencies.Mapper;
using Common.Base.Dependencies.Networking;
using Common.Base.Dependencies.Preferences;
using Infraestructure.Base.DTO.Response;
using Infraestructure.Base.Networking;
using Infraestructure.Base.Repositories.Base.WS;

namespace Infraestructure.Base.Repositories.WS
{
    /// <summary>
    /// Consulta y guarda el detalle del estado de contingencia de la toma de pedidos.
    /// </summary>
    public class WsContingencyRepository : WsBaseRepository, IWsContingencyRepository
    {
        private const string BaseUrl = "https://api.concrete-portal.example/";

        private readonly IUserPreferencesDependency _userPreferences;
        private readonly ITokenRepository _tokenRepository;

        /// <summary>
        /// Último detalle del estado de contingencia recibido.
        /// </summary>
        public ResponseHeaderDTO StoredContingency { get; private set; }

        public WsContingencyRepository(INetworkDependency networkDependency, IMapperDependency mapperDependency, IUserPreferencesDependency userPreferences, ITokenRepository tokenRepository, ITlsClientHandler tlsClientHandler) : base(networkDependency, mapperDependency, tlsClientHandler)
        {
            _userPreferences = userPreferences;
            _tokenRepository = tokenRepository;
        }

        public async Task SaveContingencyStatusDetail()
        {
            using (ApiClient apiClient = new ApiClient(BaseUrl, NetworkDependency, _userPreferences, TlsClientHandler))
            {
                // The body is typed as a plain string and dropped; only the Header of the reply is
                // used.
                var response = await apiClient.GETAsync<ResponseDTO<string>>("col/concrete/placeorders//api/Contingency/GetContingencyStatusDetail", _tokenRepository.GetTokenConcreto(), true);
                // A null reply, or a reply without a header, stores null, so a failed call clears
                // the previous detail instead of keeping it.
                SetStoreContingency(response?.Header);
            }
        }

        /// <summary>
        /// Overwrites with no comparison, so the last caller wins.
        /// </summary>
        public void SetStoreContingency(ResponseHeaderDTO response)
        {
            StoredContingency = response;
        }
    }
}

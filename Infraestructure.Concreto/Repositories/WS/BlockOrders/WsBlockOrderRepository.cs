/*
 * Sends a request to the take-in service to lock or unlock an order for modification. Unlike the
 * token-based calls, it authenticates with basic credentials that the caller passes on each call.
 */
using System.Threading.Tasks;
using Common.Base.Dependencies.Handlers;
using Common.Base.Dependencies.Mapper;
using Common.Base.Dependencies.Networking;
using Common.Base.Dependencies.Preferences;
using Infraestructure.Base.Networking;
using Infraestructure.Base.Repositories.Base.WS;
using Infraestructure.Concreto.DTO.BlockOrders;

namespace Infraestructure.Concreto.Repositories.WS.BlockOrders
{
    public class WsBlockOrderRepository : WsBaseRepository, IWsBlockOrderRepository
    {
        private const string BaseUrl = "https://api.concrete-portal.example/";

        private readonly IUserPreferencesDependency _userPreferences;

        public WsBlockOrderRepository(INetworkDependency networkDependency, IMapperDependency mapperDependency, IUserPreferencesDependency userPreferences, ITlsClientHandler tlsClientHandler) : base(networkDependency, mapperDependency, tlsClientHandler)
        {
            _userPreferences = userPreferences;
        }

        public async Task<BlockOrderModifyResponseDto> ToBlockAndUnlockModify(BlockOrderModifyRequestDto request, string user, string password)
        {
            // A new ApiClient is built and disposed for each call, so no client state is kept
            // between requests.
            using (ApiClient apiClient = new ApiClient(BaseUrl, NetworkDependency, _userPreferences, TlsClientHandler))
            {
                // The reply is returned as is; callers must check ResponseCode themselves.
                return await apiClient.POSTAsyncAuthBasic<BlockOrderModifyResponseDto>("col/concrete/takein//api/Toma/BloquearPedido", request, user, password, true);
            }
        }
    }
}

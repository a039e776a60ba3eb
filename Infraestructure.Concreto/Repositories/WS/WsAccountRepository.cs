/*
 * Fetches the account list for a NIT by posting it to a remote service with a token from the token
 * repository, then returns only the Data payload of the wrapped response. The base class supplies
 * the network dependency and TLS handler that each call's client is built from.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Base.Infraestructure.Repositories.Data;
using Common.Base.Dependencies.Handlers;
using Common.Base.Dependencies.Mapper;
using Common.Base.Dependencies.Networking;
using Common.Base.Dependencies.Preferences;
using Infraestructure.Base.DTO.Response;
using Infraestructure.Base.Networking;
using Infraestructure.Base.Repositories.Base.WS;
using Infraestructure.Concreto.DTO;
using Infraestructure.Concreto.DTO.Request;

namespace Infraestructure.Concreto.Repositories.WS
{
    public class WsAccountRepository : WsBaseRepository, IWsAccountRepository
    {
        /// <summary>
        /// Passed to every ApiClient this repository creates, together with the inherited network
        /// dependency and TLS handler.
        /// </summary>
        IUserPreferencesDependency _userPreferences;
        ITokenRepository _tokenRepository;
        public WsAccountRepository(INetworkDependency networkDependency, IMapperDependency mapperDependency, IUserPreferencesDependency userPreferences, ITokenRepository tokenRepository, ITlsClientHandler tlsClientHandler) : base(networkDependency, mapperDependency, tlsClientHandler)
        {
            _userPreferences = userPreferences;
            _tokenRepository = tokenRepository;
        }

        /// <summary>
        /// The token argument is always overwritten with the concrete token below, so whatever the
        /// caller passes is ignored.
        /// </summary>
        public async Task<IList<AccountDTO>> GetAccountsAsync(string token, string nit)
        {
            token = _tokenRepository.GetTokenConcreto();

            var requestDto = new AccountsRequestDTO { Nit = nit };

            // Declared outside the using block so the result is still available after the client
            // is disposed.
            ResponseDTO<List<AccountDTO>> responseObj = null;
            // A new client is created for each call and disposed once the response has been
            // awaited.
            using (ApiClient apiClient = new ApiClient("https://api.concrete-portal.example/", NetworkDependency, _userPreferences, TlsClientHandler))
            {
                responseObj = await apiClient.POSTAsync<ResponseDTO<List<AccountDTO>>>("col/concrete/general//api/Job/JobsByClient", requestDto, token, true);
            }
            // Callers receive only the Data list from the response wrapper.
            return responseObj.Data;
        }
    }
}

/*
 * Queries financial information: the balance (purse) and a list of advances. Both methods read the
 * cement token at call time and post the given request object through a disposable ApiClient using
 * POSTAsyncExec. They return the deserialized result untouched. The only state kept is the two
 * readonly dependencies set in the constructor.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Base.Infraestructure.Repositories.Data;
using Common.Base.Dependencies.Handlers;
using Common.Base.Dependencies.Mapper;
using Common.Base.Dependencies.Networking;
using Common.Base.Dependencies.Preferences;
using Infraestructure.Base.Networking;
using Infraestructure.Base.Repositories.Base.WS;
using Infraestructure.Concreto.DTO.Financial;

namespace Infraestructure.Concreto.Repositories.WS
{
    /// <summary>
    /// Balance (purse) and advance queries, both sent with the cement token.
    /// </summary>
    public class WSFinancialRepository : WsBaseRepository, IWSFinancialRepository
    {
        /// <summary>
        /// Handed to each ApiClient that the methods create.
        /// </summary>
        readonly IUserPreferencesDependency _userPreferences;
        readonly ITokenRepository _infoTokenRepository;

        public WSFinancialRepository(INetworkDependency networkDependency, IMapperDependency mapperDependency,
                                     IUserPreferencesDependency userPreferences, ITokenRepository infoTokenRepository, ITlsClientHandler tlsClientHandler)
                                     : base(networkDependency, mapperDependency, tlsClientHandler)
        {
            _userPreferences = userPreferences;
            _infoTokenRepository = infoTokenRepository;
        }

        /// <summary>
        /// Posts the purse request and returns the balance DTO. The cement token is read just
        /// before the call, so it reflects the token repository's current value.
        /// </summary>
        public async Task<PurseResponseDTO> ConsultPurseAsync(PurseRequestDTO consultPurseRequestDTO)
        {
            string TOKEN = _infoTokenRepository.GetTokenCemento();
            using (ApiClient apiClient = new ApiClient("https://api.concrete-portal.example/", NetworkDependency, _userPreferences, TlsClientHandler))
            {
                return await apiClient.POSTAsyncExec<PurseResponseDTO>("col/concrete/general//api/FinancialInformation/Purse", consultPurseRequestDTO, TOKEN, true);
            }
        }

        /// <summary>
        /// Same flow as ConsultPurseAsync, but the advance endpoint answers with a list,
        /// deserialized directly.
        /// </summary>
        public async Task<List<AdvanceResponseDTO>> ConsultAdvanceAsync(AdvanceRequestDTO consultAdvanceRequestDTO)
        {
            string TOKEN = _infoTokenRepository.GetTokenCemento();
            using (ApiClient apiClient = new ApiClient("https://api.concrete-portal.example/", NetworkDependency, _userPreferences, TlsClientHandler))
            {
                return await apiClient.POSTAsyncExec<List<AdvanceResponseDTO>>("col/concrete/general//api/FinancialInformation/Advance", consultAdvanceRequestDTO, TOKEN, true);
            }
        }
    }
}

/*
 * Posts an experience survey answer to the survey service and returns the text from the Data of
 * the service's response. Each call builds a new ApiClient for the given base URL with the
 * network, preferences and TLS dependencies, and disposes of it when the call ends.
 */
using System.Threading.Tasks;
using Common.Base.Dependencies.Handlers;
using Common.Base.Dependencies.Mapper;
using Common.Base.Dependencies.Networking;
using Common.Base.Dependencies.Preferences;
using Domain.Base.Models.Order;
using Infraestructure.Base.DTO.Response;
using Infraestructure.Base.Networking;
using Infraestructure.Base.Repositories.Base.WS;

namespace Infraestructure.Base.Repositories.WS
{
    /// <summary>
    /// Envía la calificación de la experiencia al servicio de encuestas.
    /// </summary>
    public class ScoreExperienceRepository : WsBaseRepository, IScoreExperienceRepository
    {
        /// <summary>
        /// The base class receives only the network, mapper and TLS dependencies, so the
        /// preferences store is kept here and passed to each ApiClient.
        /// </summary>
        private readonly IUserPreferencesDependency _userPreferences;

        public ScoreExperienceRepository(INetworkDependency networkDependency, IMapperDependency mapperDependency, IUserPreferencesDependency userPreferences, ITlsClientHandler tlsClientHandler) : base(networkDependency, mapperDependency, tlsClientHandler)
        {
            _userPreferences = userPreferences;
        }

        /// <summary>
        /// The caller supplies the base URL, endpoint and token, so the repository holds no address
        /// of its own.
        /// </summary>
        public async Task<string> SetPollExperience(ScoreRequestModel request, string baseUrl, string endpoint, string token)
        {
            // The using block disposes of the client even when the POST throws.
            using (ApiClient apiClient = new ApiClient(baseUrl, NetworkDependency, _userPreferences, TlsClientHandler))
            {
                var response = await apiClient.POSTAsyncExec<ResponseDTO<string>>(endpoint, request, token, true);
                // A null response yields null instead of an exception.
                return response?.Data;
            }
        }
    }
}

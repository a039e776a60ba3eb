/*
 * Queries holidays and date segmentation for order delivery. The three public methods differ only
 * in the service path, and all of them go through Post, which sends the same request type with the
 * concrete token and returns date ranges with available and blocked days.
 */
using System.Threading.Tasks;
using Base.Infraestructure.Repositories.Data;
using Common.Base.Dependencies.Handlers;
using Common.Base.Dependencies.Mapper;
using Common.Base.Dependencies.Networking;
using Common.Base.Dependencies.Preferences;
using Infraestructure.Base.Networking;
using Infraestructure.Base.Repositories.Base.WS;
using Infraestructure.Concreto.DTO.Order.Festive;

namespace Infraestructure.Concreto.Repositories.WS.Order
{
    public class WsFestiveDayRepository : WsBaseRepository, IWsFestiveDayRepository
    {
        private const string BaseUrl = "https://api.concrete-portal.example/";

        private readonly IUserPreferencesDependency _userPreferences;
        /// <summary>
        /// Source of the concrete token sent with each request.
        /// </summary>
        private readonly ITokenRepository _tokenRepository;

        public WsFestiveDayRepository(INetworkDependency networkDependency, IMapperDependency mapperDependency, IUserPreferencesDependency userPreferences, ITokenRepository tokenRepository, ITlsClientHandler tlsClientHandler) : base(networkDependency, mapperDependency, tlsClientHandler)
        {
            _userPreferences = userPreferences;
            _tokenRepository = tokenRepository;
        }

        /// <summary>
        /// Holidays come back in the same reply shape as segmentation.
        /// </summary>
        public Task<ResponseSegmentacionDTO> GetFestiveDays(RequestSegmentacionDTO request)
        {
            return Post("col/concrete/placeorders//api/FestiveDay/GetFestiveDays", request);
        }

        public Task<ResponseSegmentacionDTO> GetSegmentationByDate(RequestSegmentacionDTO request)
        {
            return Post("col/concrete/placeorders//api/Segmentation/GetSegmentationByDate", request);
        }

        public Task<ResponseSegmentacionDTO> GetPostSegmentacion(RequestSegmentacionDTO request)
        {
            return Post("col/concrete/placeorders//api/Segmentation/GetPostSegmentation", request);
        }

        /// <summary>
        /// Builds a new ApiClient for each call and disposes it once the reply arrives. The token
        /// is read from the token repository on every call, so a renewed token is picked up without
        /// rebuilding this object.
        /// </summary>
        private async Task<ResponseSegmentacionDTO> Post(string url, RequestSegmentacionDTO request)
        {
            using (ApiClient apiClient = new ApiClient(BaseUrl, NetworkDependency, _userPreferences, TlsClientHandler))
            {
                return await apiClient.POSTAsync<ResponseSegmentacionDTO>(url, request, _tokenRepository.GetTokenConcreto(), true);
            }
        }
    }
}

/*
 * Wraps four remote product calls: product usages, the products of one project, Melvira product
 * mixes, and active purchase orders matching a filter. Each method builds its own ApiClient
 * against a fixed base address, awaits one GET or POST, and disposes the client when the using
 * block ends. Three calls reread the concrete token into the shared _token field just before
 * sending, so a token renewed after construction is picked up; the Melvira query sends
 * caller-supplied basic-auth credentials instead. Results are returned exactly as the client
 * deserializes them, with no mapping or header checks.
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
using Infraestructure.Concreto.DTO.Product;
using Infraestructure.Concreto.DTO.Response;

namespace Infraestructure.Concreto.Repositories.WS.Product
{
    /// <summary>
    /// Product, usage and purchase order queries. _token is an instance field shared by all calls in
    /// this repository.
    /// </summary>
    public class WSProductRepository : WsBaseRepository, IWSProductRepository
    {
        /// <summary>
        /// Passed unchanged to every ApiClient built here; the class never reads it directly.
        /// </summary>
        IUserPreferencesDependency _userPreferences;

        /// <summary>
        /// Source of the concrete token, consulted in the constructor and again at the start of
        /// each token-based call.
        /// </summary>
        ITokenRepository _tokenRepository;
        string _token = string.Empty;

        public WSProductRepository(INetworkDependency networkDependency, IMapperDependency mapperDependency, IUserPreferencesDependency userPreferences, ITokenRepository tokenRepository, ITlsClientHandler tlsClientHandler) : base(networkDependency, mapperDependency, tlsClientHandler)
        {
            _userPreferences = userPreferences;
            _tokenRepository = tokenRepository;
            // The token read at construction is always refreshed in each token-based method before
            // use.
            _token = _tokenRepository.GetTokenConcreto();
        }

        /// <summary>
        /// Despite the name, this returns the product usage list: it rereads the concrete token
        /// into _token, issues one GET, and hands back the deserialized TypeUseResponseDTO list.
        /// </summary>
        public async Task<List<TypeUseResponseDTO>> GetProductCharacteristicsAsync()
        {
            _token = _tokenRepository.GetTokenConcreto();
            using (ApiClient apiClient = new ApiClient("https://api.concrete-portal.example/", NetworkDependency, _userPreferences, TlsClientHandler))
            {
                return await apiClient.GETAsync<List<TypeUseResponseDTO>>("col/concrete/placeorders/api/Product/Usages", _token, true);
            }
        }

        /// <summary>
        /// Lists the products for one project. String concatenation turns a null projectId into an
        /// empty value, so the request still goes out with nothing after projectId=.
        /// </summary>
        public async Task<List<ProductResponseDTO>> FindProductsOfAccountAsync(string projectId)
        {
            _token = _tokenRepository.GetTokenConcreto();
            // projectId is concatenated into the query without encoding.
            var url = "col/concrete/placeorders/api/Product/GetProductsByJob?projectId=" + projectId;
            using (ApiClient apiClient = new ApiClient("https://api.concrete-portal.example/", NetworkDependency, _userPreferences, TlsClientHandler))
            {
                return await apiClient.GETAsync<List<ProductResponseDTO>>(url, _token, true);
            }
        }

        /// <summary>
        /// Credentials come in on each call and are never stored on the repository, so callers must
        /// supply them every time.
        /// </summary>
        public async Task<List<ProductsMelviraResponseDTO>> FindAllProductsOfAccountMelvira(ProductsMelviraRequestDTO request, string user, string password)
        {
            using (ApiClient apiClient = new ApiClient("https://api.concrete-portal.example/", NetworkDependency, _userPreferences, TlsClientHandler))
            {
                // Basic-auth call; it does not use the stored _token.
                return await apiClient.POSTAsyncAuthBasic<List<ProductsMelviraResponseDTO>>("col/concrete/takein//api/Toma/ObtenerMezclas", request, user, password, true);

            }
        }

        /// <summary>
        /// The filter request is posted as the body, and the reply is deserialized straight into
        /// the list with no wrapper type to unwrap.
        /// </summary>
        public async Task<List<PurchaseOrderResponseDTO>> GetPurchaseOrders(PurchaseOrderRequestDTO request)
        {
            _token = _tokenRepository.GetTokenConcreto();
            using (ApiClient apiClient = new ApiClient("https://api.concrete-portal.example/", NetworkDependency, _userPreferences, TlsClientHandler))
            {
                return await apiClient.POSTAsync<List<PurchaseOrderResponseDTO>>("col/concrete/placeorders//api/PurchaseOrder/GetAllActivePurchaseOrdersByFilters", request, _token, true);
            }
        }
    }
}

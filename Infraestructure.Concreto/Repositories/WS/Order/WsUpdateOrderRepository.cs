/*
 * Calls the order-taking services: contingency status and batch confirmation, availability and
 * confirmation of new orders, release of a reserved offer, and availability and confirmation of
 * changes to an existing order. Each method builds its own ApiClient, awaits one request and
 * disposes the client, so calls share nothing beyond the injected dependencies. Calls under
 * placeorders send the concrete token, read again each time, while the modify calls under takein
 * use basic credentials from the caller instead.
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
using Infraestructure.Concreto.DTO.Order;
using Infraestructure.Concreto.DTO.Order.Contingency;
using Infraestructure.Concreto.DTO.Order.Contingency.ConfirmOrder;
using Infraestructure.Concreto.DTO.Request;
using Infraestructure.Concreto.DTO.Response;

namespace Infraestructure.Concreto.Repositories.WS.Order
{
    public class WsUpdateOrderRepository : WsBaseRepository, IWsUpdateOrderRepository
    {
        private const string BaseUrl = "https://api.concrete-portal.example/";

        private readonly IUserPreferencesDependency _userPreferences;
        /// <summary>
        /// Read on every request, so the current concrete token is always the one sent.
        /// </summary>
        private readonly ITokenRepository _tokenRepository;

        public WsUpdateOrderRepository(INetworkDependency networkDependency, IMapperDependency mapperDependency, IUserPreferencesDependency userPreferences, ITokenRepository tokenRepository, ITlsClientHandler tlsClientHandler) : base(networkDependency, mapperDependency, tlsClientHandler)
        {
            _userPreferences = userPreferences;
            _tokenRepository = tokenRepository;
        }

        public async Task<ContingencyResponseDTO<ContingencyStateResponseDTO>> GetContingencyStatus()
        {
            using (ApiClient apiClient = new ApiClient(BaseUrl, NetworkDependency, _userPreferences, TlsClientHandler))
            {
                // A read-only query over GET; in the reply envelope, Message.Error tells a failure
                // apart from data.
                return await apiClient.GETAsync<ContingencyResponseDTO<ContingencyStateResponseDTO>>("col/concrete/placeorders//api/Contingency/GetContingencyStatus", _tokenRepository.GetTokenConcreto(), true);
            }
        }

        public async Task<ContingencyResponseDTO<ResponseConfirmOrderContingencyDTO>> ConfirmOrderInContingency(List<ConfirmOrderContingencyDTO> orders)
        {
            using (ApiClient apiClient = new ApiClient(BaseUrl, NetworkDependency, _userPreferences, TlsClientHandler))
            {
                // All orders go in one POST body, and the reply lists one entry per preorder under
                // Data.
                return await apiClient.POSTAsyncExec<ContingencyResponseDTO<ResponseConfirmOrderContingencyDTO>>("col/concrete/placeorders//api/Contingency/ConfirmOrderInContingency", orders, _tokenRepository.GetTokenConcreto(), true);
            }
        }

        /// <summary>
        /// Opciones de entrega para el pedido, con el token de la oferta y su vigencia.
        /// </summary>
        public async Task<WebOrderDTO> GetDisponibilityAsycn(StoreOrderDTO request)
        {
            using (ApiClient apiClient = new ApiClient(BaseUrl, NetworkDependency, _userPreferences, TlsClientHandler))
            {
                // The store order is sent as given, and the reply is returned without any checks.
                return await apiClient.POSTAsync<WebOrderDTO>("col/concrete/placeorders//api/Availability/GetAvailability", request, _tokenRepository.GetTokenConcreto(), true);
            }
        }

        public async Task<ConfirmResponseDTO> ConfirmOrderAsycn(BaseConfirmOrderDTO request)
        {
            using (ApiClient apiClient = new ApiClient(BaseUrl, NetworkDependency, _userPreferences, TlsClientHandler))
            {
                // ConfirmResponseDTO is returned as received; checking for success is left to the
                // caller.
                return await apiClient.POSTAsyncExec<ConfirmResponseDTO>("col/concrete/placeorders//api/Order/ConfirmOrder", request, _tokenRepository.GetTokenConcreto(), true);
            }
        }

        /// <summary>
        /// Libera la oferta reservada con el token.
        /// </summary>
        public async Task CancelTokenAsync(string orderToken)
        {
            using (ApiClient apiClient = new ApiClient(BaseUrl, NetworkDependency, _userPreferences, TlsClientHandler))
            {
                // The body is an anonymous object with a single Token property. The reply is typed
                // as object and discarded, so callers learn nothing from it.
                await apiClient.POSTAsyncExec<object>("col/concrete/placeorders//api/Order/CancelToken", new { Token = orderToken }, _tokenRepository.GetTokenConcreto(), true);
            }
        }

        public async Task<StoreOrderModifyResponseDto> GetDisponibilityModifyAsycn(StoreOrderModifyRequestDto request, string user, string password)
        {
            using (ApiClient apiClient = new ApiClient(BaseUrl, NetworkDependency, _userPreferences, TlsClientHandler))
            {
                // Basic credentials from the caller take the place of the concrete token in the
                // modify flow.
                return await apiClient.POSTAsyncAuthBasic<StoreOrderModifyResponseDto>("col/concrete/takein//api/Toma/DisponibilidadModificacion", request, user, password, true);
            }
        }

        public async Task<ConfirmModifyResponseDto> ConfirmOrderModifyAsycn(ConfirmModifyRequestDto request, string user, string password)
        {
            using (ApiClient apiClient = new ApiClient(BaseUrl, NetworkDependency, _userPreferences, TlsClientHandler))
            {
                // Uses the same credentials as the modify availability call and returns the
                // confirm reply as is.
                return await apiClient.POSTAsyncAuthBasic<ConfirmModifyResponseDto>("col/concrete/takein//api/Toma/ConfirmarModificacion", request, user, password, true);
            }
        }
    }
}

/*
 * Wraps order-related remote calls: delivered, future and today's orders, pour methods, order GPS
 * detail, cancellation causes, the pumping payment lookup, cancellation and confirmation. Two
 * further queries go to the query and takein services. Token-based methods read the concrete token
 * into a local at the start of each call, and every method uses its own ApiClient, disposed after
 * one request. Response shapes differ by endpoint: some come back as bare lists,
 * GetDeliveredOrders unwraps Orders, and CancelOrder and ConfirmOrder return Data only after
 * checking the header code. No state is kept between calls beyond the injected dependencies.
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
using Infraestructure.Concreto.DTO.Request;
using Infraestructure.Concreto.DTO.Response;

namespace Infraestructure.Concreto.Repositories.WS
{
    /// <summary>
    /// Order calls use the concrete token, except the two basic-auth queries, which take a user and
    /// password from the caller.
    /// </summary>
    public class WsOrderRepository : WsBaseRepository, IWsOrderRepository
    {
        /// <summary>
        /// Handed to each ApiClient and not read otherwise.
        /// </summary>
        IUserPreferencesDependency _userPreferences;
        /// <summary>
        /// Supplies the concrete token for every bearer-authenticated call in this class.
        /// </summary>
        ITokenRepository _infoTokenRepository;

        /// <summary>
        /// Here user preferences come before the mapper, unlike the sibling repositories; only
        /// hand-written construction depends on this order.
        /// </summary>
        public WsOrderRepository(INetworkDependency networkDependency, IUserPreferencesDependency userPreferences,
                                 IMapperDependency mapperDependency, ITokenRepository infoTokenRepository, ITlsClientHandler tlsClientHandler)
                                 : base(networkDependency, mapperDependency, tlsClientHandler)
        {
            _userPreferences = userPreferences;
            _infoTokenRepository = infoTokenRepository;
        }

        #region Orders
        /// <summary>
        /// Delivered orders come back wrapped in OrderMainResponseDTO, so the result is held in a
        /// local and unwrapped after the client is disposed.
        /// </summary>
        public async Task<List<OrderResponseDTO>> GetDeliveredOrders(OrderRequestDTO filter)
        {
            string TOKEN = _infoTokenRepository.GetTokenConcreto();
            OrderMainResponseDTO orderMainResponse = null;
            using (ApiClient apiClient = new ApiClient("https://api.concrete-portal.example/", NetworkDependency, _userPreferences, TlsClientHandler))
            {
                orderMainResponse = await apiClient.POSTAsync<OrderMainResponseDTO>("col/concrete/yourorders/api/Order/GetDelivered", filter, TOKEN, true);
            }
            // Only Orders is returned; a null response throws a NullReferenceException here.
            return orderMainResponse.Orders;
        }

        public async Task<List<OrderResponseDTO>> GetFutureOrders(OrderRequestDTO filter)
        {
            string TOKEN = _infoTokenRepository.GetTokenConcreto();
            using (ApiClient apiClient = new ApiClient("https://api.concrete-portal.example/", NetworkDependency, _userPreferences, TlsClientHandler))
            {
                // GetFuture and GetToday deserialize a bare list, unlike GetDelivered, which
                // unwraps an OrderMainResponseDTO.
                return await apiClient.POSTAsync<List<OrderResponseDTO>>("col/concrete/yourorders/api/Order/GetFuture", filter, TOKEN, true);
            }
        }

        /// <summary>
        /// Same request and response shape as GetFutureOrders, sent to the today endpoint.
        /// </summary>
        public async Task<List<OrderResponseDTO>> GetTodayOrders(OrderRequestDTO filter)
        {
            string TOKEN = _infoTokenRepository.GetTokenConcreto();
            using (ApiClient apiClient = new ApiClient("https://api.concrete-portal.example/", NetworkDependency, _userPreferences, TlsClientHandler))
            {
                return await apiClient.POSTAsync<List<OrderResponseDTO>>("col/concrete/yourorders/api/Order/GetToday", filter, TOKEN, true);
            }
        }
        #endregion

        /// <summary>
        /// Fetches the pour method catalogue with a GET. It takes no filter and returns the list as
        /// deserialized.
        /// </summary>
        public async Task<List<PourMethodResponseDTO>> GetPourMethods()
        {
            string TOKEN = _infoTokenRepository.GetTokenConcreto();
            using (ApiClient apiClient = new ApiClient("https://api.concrete-portal.example/", NetworkDependency, _userPreferences, TlsClientHandler))
            {
                return await apiClient.GETAsync<List<PourMethodResponseDTO>>("col/concrete/placeorders//api/PourMethod/GetPourMethods", TOKEN, true);
            }
        }

        /// <summary>
        /// Credentials are passed in on each call and not kept, so callers must supply them for
        /// every lookup.
        /// </summary>
        public async Task<ConsultOrderResponseDTO> ConsultOrderAsync(ConsultOrderRequestDto request, string user, string password)
        {
            using (ApiClient apiClient = new ApiClient("https://api.concrete-portal.example/", NetworkDependency, _userPreferences, TlsClientHandler))
            {
                // Uses HTTP basic authentication with the given credentials instead of a bearer
                // token.
                return await apiClient.POSTAsyncAuthBasic<ConsultOrderResponseDTO>("col/concrete/query//api/Consulta/ConsultaPedido", request, user, password, true);
            }
        }

        /// <summary>
        /// Uses the same request DTO type as ConsultOrderAsync but targets the takein service and
        /// returns a plain bool rather than a DTO.
        /// </summary>
        public async Task<bool> ConsultPOAsync(ConsultOrderRequestDto request, string user, string password)
        {
            using (ApiClient apiClient = new ApiClient("https://api.concrete-portal.example/", NetworkDependency, _userPreferences, TlsClientHandler))
            {
                // The service result is deserialized straight into a bool.
                return await apiClient.POSTAsyncAuthBasic<bool>("col/concrete/takein//api/Toma/ObtenerPO", request, user, password, true);
            }
        }

        /// <summary>
        /// Posts the GPS detail request and returns OrderDetailGpsResponseDTO unchanged, without
        /// any header check.
        /// </summary>
        public async Task<OrderDetailGpsResponseDTO> GetOrderDetailGps(OrderDetailGpsRequestDTO request)
        {
            string TOKEN = _infoTokenRepository.GetTokenConcreto();
            using (ApiClient apiClient = new ApiClient("https://api.concrete-portal.example/", NetworkDependency, _userPreferences, TlsClientHandler))
            {
                return await apiClient.POSTAsync<OrderDetailGpsResponseDTO>("col/concrete/yourorders/api/GPS/GPS", request, TOKEN, true);
            }
        }

        /// <summary>
        /// Returns the list of cancellation causes through a GET that needs no request body.
        /// </summary>
        public async Task<List<OrderCancelCausesDTO>> GetOrderCancelCauses()
        {
            string TOKEN = _infoTokenRepository.GetTokenConcreto();
            using (ApiClient apiClient = new ApiClient("https://api.concrete-portal.example/", NetworkDependency, _userPreferences, TlsClientHandler))
            {
                return await apiClient.GETAsync<List<OrderCancelCausesDTO>>("col/concrete/yourorders//api/CauseCancellation/GetCauses", TOKEN, true);
            }
        }

        /// <summary>
        /// The reply is returned as is; unlike CancelOrder, no header code is checked here.
        /// </summary>
        public async Task<GetPayBombResponseDTO> GetPayBomb(GetPayBombRequestDTO request)
        {
            string TOKEN = _infoTokenRepository.GetTokenConcreto();
            using (ApiClient apiClient = new ApiClient("https://api.concrete-portal.example/", NetworkDependency, _userPreferences, TlsClientHandler))
            {
                // Queries the pumping (bombeo) payment linked to an order before it is cancelled.
                return await apiClient.POSTAsync<GetPayBombResponseDTO>("col/concrete/general//api/CancelOrder/GetBombeoPayment", request, TOKEN, true);
            }
        }

        /// <summary>
        /// Posts the cancellation and unwraps Data from the ResponseDTO. A header code of 401 fails
        /// both comparisons and throws; a code of 200 fails the first comparison but passes the
        /// second, so Data is returned.
        /// </summary>
        public async Task<OrderCancelResponseDTO> CancelOrder(OrderCancelRequestDTO request)
        {
            string TOKEN = _infoTokenRepository.GetTokenConcreto();
            var orderCancelResponse = new Base.DTO.Response.ResponseDTO<OrderCancelResponseDTO>();
            using (ApiClient apiClient = new ApiClient("https://api.concrete-portal.example/", NetworkDependency, _userPreferences, TlsClientHandler))
            {
                orderCancelResponse = await apiClient.POSTAsync<Base.DTO.Response.ResponseDTO<OrderCancelResponseDTO>>("col/concrete/general//api/CancelOrder/CancelOrder", request, TOKEN, true);
            }
            // Both 0 and 200 count as success; any other header code throws with the response
            // message. Header must be non-null or this throws a NullReferenceException.
            if (orderCancelResponse.Header.Code != 0 && orderCancelResponse.Header.Code != 200 )
            {
                // A plain System.Exception carries only the service message, so callers cannot
                // tell failure kinds apart by exception type.
                throw new System.Exception(orderCancelResponse.Message);
            }
            else
            {
                return orderCancelResponse.Data;
            }
        }

        /// <summary>
        /// Confirmation reuses OrderCancelResponseDTO as its payload type and follows the same
        /// request, check and unwrap steps as CancelOrder.
        /// </summary>
        public async Task<OrderCancelResponseDTO> ConfirmOrder(OrderConfirmRequestDTO request)
        {
            string TOKEN = _infoTokenRepository.GetTokenConcreto();
            var confirmOrderResponse = new Base.DTO.Response.ResponseDTO<OrderCancelResponseDTO>();
            using (ApiClient apiClient = new ApiClient("https://api.concrete-portal.example/", NetworkDependency, _userPreferences, TlsClientHandler))
            {
                confirmOrderResponse = await apiClient.POSTAsync<Base.DTO.Response.ResponseDTO<OrderCancelResponseDTO>>("col/concrete/general//api/ConfirmOrder/ConfirmOrder", request, TOKEN, true);
            }
            // As in CancelOrder, both 0 and 200 count as success; any other header code throws with
            // the response message.
            if (confirmOrderResponse.Header.Code != 0 && confirmOrderResponse.Header.Code != 200)
            {
                throw new System.Exception(confirmOrderResponse.Message);
            }
            return confirmOrderResponse.Data;
        }
    }
}

/*
 * Wraps the remote claim service: claim history, the product list, categories for a product,
 * subjects for a product and category, and creation of a new claim. Each method reads the cement
 * token into a local at call time, so the repository keeps no token state between calls. Each
 * method then opens a short-lived ApiClient for a single request. The category and subject lookups
 * take their inputs as query parameters, escaping each one, while history and creation post a
 * request object through POSTAsyncExec.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Base.Infraestructure.Repositories.Data;
using Common.Base.Dependencies.Handlers;
using Common.Base.Dependencies.Mapper;
using Common.Base.Dependencies.Networking;
using Common.Base.Dependencies.Preferences;
using Infraestructure.Base.Networking;
using Infraestructure.Base.Repositories.Base.WS;
using Infraestructure.Concreto.DTO.Complaints.Request;
using Infraestructure.Concreto.DTO.Complaints.Response;

namespace Infraestructure.Concreto.Repositories.WS
{
    /// <summary>
    /// Complaint (claim) calls use the cement token, not the concrete one used by the order and
    /// product repositories.
    /// </summary>
    public class WSComplaintsRepository : WsBaseRepository, IWSComplaintsRepository
    {
        /// <summary>
        /// Passed to every ApiClient this repository creates.
        /// </summary>
        IUserPreferencesDependency _userPreferences;
        /// <summary>
        /// Only its cement token is read in this class.
        /// </summary>
        ITokenRepository _infoTokenRepository;

        public WSComplaintsRepository(INetworkDependency networkDependency, IMapperDependency mapperDependency,
                                IUserPreferencesDependency userPreferences, ITokenRepository infoTokenRepository, ITlsClientHandler tlsClientHandler)
                                : base(networkDependency, mapperDependency, tlsClientHandler)
        {
            _userPreferences = userPreferences;
            _infoTokenRepository = infoTokenRepository;
        }

        /// <summary>
        /// Posts the history filter as the body. The token is read on every call, so a renewed
        /// cement token is used without rebuilding the repository.
        /// </summary>
        public async Task<List<ComplaintHistoryResponseDTO>> GetComplaintHistory(ComplaintsHistoryRequestDTO request)
        {
            string TOKEN = _infoTokenRepository.GetTokenCemento();
            using (ApiClient apiClient = new ApiClient("https://api.concrete-portal.example/", NetworkDependency, _userPreferences, TlsClientHandler))
            {
                // POSTAsyncExec is used here instead of POSTAsync; the list comes back directly,
                // not wrapped in a ResponseDTO.
                return await apiClient.POSTAsyncExec<List<ComplaintHistoryResponseDTO>>("col/concrete/general//api/Claim/GetFiltered", request, TOKEN, true);
            }
        }

        /// <summary>
        /// Returns product names as plain strings and sends no request body or query parameters.
        /// </summary>
        public async Task<List<string>> GetProducts()
        {
            string TOKEN = _infoTokenRepository.GetTokenCemento();
            using (ApiClient apiClient = new ApiClient("https://api.concrete-portal.example/", NetworkDependency, _userPreferences, TlsClientHandler))
            {
                return await apiClient.GETAsync<List<string>>("col/concrete/general//api/Claim/GetAllProducts", TOKEN, true);
            }
        }

        public async Task<List<string>> GetComplaintCategory(string product)
        {
            string TOKEN = _infoTokenRepository.GetTokenCemento();
            // Uri.EscapeDataString percent-encodes the product, so 'Cemento gris' becomes
            // Cemento%20gris. A null product makes it throw ArgumentNullException before any
            // request is sent.
            var url = $"col/concrete/general//api/Claim/GetAllComplaintCategory?product={Uri.EscapeDataString(product)}";
            using (ApiClient apiClient = new ApiClient("https://api.concrete-portal.example/", NetworkDependency, _userPreferences, TlsClientHandler))
            {
                return await apiClient.GETAsync<List<string>>(url, TOKEN, true);
            }
        }

        public async Task<List<ComplaintSubjectResponseDTO>> GetComplaintSubjects(string product, string category)
        {
            string TOKEN = _infoTokenRepository.GetTokenCemento();
            // Each value is escaped separately, so an ampersand in a category becomes %26 instead
            // of starting a new parameter. If either value is null, the method throws before the
            // request.
            var url = $"col/concrete/general//api/Claim/GetAllComplaintSubject?product={Uri.EscapeDataString(product)}&category={Uri.EscapeDataString(category)}";
            using (ApiClient apiClient = new ApiClient("https://api.concrete-portal.example/", NetworkDependency, _userPreferences, TlsClientHandler))
            {
                return await apiClient.GETAsync<List<ComplaintSubjectResponseDTO>>(url, TOKEN, true);
            }
        }

        /// <summary>
        /// Submits a new claim and returns the confirmation DTO as deserialized by POSTAsyncExec.
        /// </summary>
        public async Task<ConfirmComplaintResponseDTO> ConfirmNewComplaint(ConfirmComplaintRequestDTO request)
        {
            string TOKEN = _infoTokenRepository.GetTokenCemento();
            using (ApiClient apiClient = new ApiClient("https://api.concrete-portal.example/", NetworkDependency, _userPreferences, TlsClientHandler))
            {
                return await apiClient.POSTAsyncExec<ConfirmComplaintResponseDTO>("col/concrete/general//api/Claim/Create", request, TOKEN, true);
            }
        }
    }
}

/*
 * Fetches invoice data: the invoices matching a request, and the PDF link for a single invoice.
 * Both methods read the cement token just before the call and create a disposable ApiClient for
 * one request. They return the full ResponseDTO rather than unwrapping Data.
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
using Infraestructure.Concreto.DTO.Request.Payment;
using Infraestructure.Concreto.DTO.Response.Payment;

namespace Infraestructure.Concreto.Repositories.WS
{
    /// <summary>
    /// Invoice list and invoice PDF link queries, both sent with the cement token.
    /// </summary>
    public class WsPaymentRepository : WsBaseRepository, IWsPaymentRepository
    {
        /// <summary>
        /// Both dependencies are readonly and assigned once; the preferences are passed to every
        /// ApiClient the repository creates.
        /// </summary>
        readonly IUserPreferencesDependency _userPreferences;
        readonly ITokenRepository _infoTokenRepository;

        public WsPaymentRepository(INetworkDependency networkDependency, IMapperDependency mapperDependency,
                                     IUserPreferencesDependency userPreferences, ITokenRepository infoTokenRepository, ITlsClientHandler tlsClientHandler)
                                     : base(networkDependency, mapperDependency, tlsClientHandler)
        {
            _userPreferences = userPreferences;
            _infoTokenRepository = infoTokenRepository;
        }

        public async Task<ResponseDTO<List<InvoiceResponseDTO>>> GetInvoices(InvoiceRequestDTO request)
        {
            string TOKEN = _infoTokenRepository.GetTokenCemento();
            using (ApiClient apiClient = new ApiClient("https://api.concrete-portal.example/", NetworkDependency, _userPreferences, TlsClientHandler))
            {
                // The whole ResponseDTO is returned, so the caller must check the header and Data
                // itself.
                return await apiClient.POSTAsync<ResponseDTO<List<InvoiceResponseDTO>>>("col/concrete/general//api/Bill/GetBills", request, TOKEN, true);
            }
        }

        /// <summary>
        /// Returns the PDF link wrapped in ResponseDTO&lt;string&gt;. For an invoiceID of FV100 the
        /// query ends with =FV100; a null invoiceID leaves the value empty, because string
        /// concatenation treats null as an empty string.
        /// </summary>
        public async Task<ResponseDTO<string>> GetUrlInvoicePDF(string invoiceID)
        {
            string TOKEN = _infoTokenRepository.GetTokenCemento();
            using (ApiClient apiClient = new ApiClient("https://api.concrete-portal.example/", NetworkDependency, _userPreferences, TlsClientHandler))
            {
                // The invoice number is appended without encoding and sent as the nroFactura query
                // parameter.
                return await apiClient.GETAsync<ResponseDTO<string>>("col/concrete/general//api/Bill/GetPdfLink?nroFactura=" + invoiceID, TOKEN, true);
            }
        }
    }
}

/*
 * Pages through invoices from the payment web service and fetches invoice PDF links. GetInvoices
 * keeps two counters across calls: how many invoices have been received, and the total reported in
 * the response. Requesting page 1 resets both counters. Once the received count reaches the total,
 * any further page fails before a request is sent.
 */
using AutoMapper;
using Common.Base.Dependencies.Mapper;
using Common.Base.Dependencies.Preferences;
using Common.Base.Exceptions;
using Common.Base.Helper;
using Domain.Concreto.Models.Request;
using Domain.Concreto.Models.Response;
using Infraestructure.Concreto.DTO.Request.Payment;
using Infraestructure.Concreto.Repositories.WS;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Domain.Concreto.Services
{
    /// <summary>
    /// Service to handle the payment information.
    /// </summary>
    public class PaymentService : IPaymentService
    {
        private readonly IWsPaymentRepository _wsPaymentRepository;
        private readonly IMapper _mapper;
        private readonly IUserPreferencesDependency _userPreferences;

        /// <summary>
        /// Null until a non-empty page arrives; while it is null, no end-of-list check is made.
        /// </summary>
        private int? _totalInvoices;
        private int _currentInvoices;

        /// <summary>
        /// Initializes a new instance of the <see cref="PaymentService" /> class.
        /// </summary>
        /// <param name="wsPaymentRepository">A ws payment repository.</param>
        /// <param name="mapperDependency">A mapper.</param>
        /// <param name="userPreferences">A user preferences.</param>
        public PaymentService(IWsPaymentRepository wsPaymentRepository,
            IMapperDependency mapperDependency,
            IUserPreferencesDependency userPreferences)
        {
            _wsPaymentRepository = wsPaymentRepository;
            _mapper = mapperDependency.GetMapper();
            _userPreferences = userPreferences;
        }

        /// <summary>
        /// Gets the invoices.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="page">The page.</param>
        /// <returns>An invoice list.</returns>
        public async Task<List<InvoiceResponseModel>> GetInvoices(InvoiceRequestModel request, int page)
        {
            var invoiceRequest = _mapper.Map<InvoiceRequestDTO>(request);

            invoiceRequest.Page = page;
            // The page size is fixed at 10 whatever the request model holds.
            invoiceRequest.PageSize = 10;

            if (page == 1)
                clearInvoicesData();

            // Example: with a reported total of 23, pages 1 to 3 bring the received count to 10,
            // 20 and 23. A request for page 4 then throws "NoPageExist" without calling the
            // service.
            if (_totalInvoices != null && _currentInvoices >= _totalInvoices)
                throw new WsControlledErrorException("NoPageExist");

            var invoices = await _wsPaymentRepository.GetInvoices(invoiceRequest);

            // An empty page leaves both counters unchanged, so the total stays unknown if the
            // first page is empty.
            if (invoices.Data.Count > 0)
            {
                _currentInvoices += invoices.Data.Count;
                _totalInvoices = invoices.Count;
            }

            return _mapper.Map<List<InvoiceResponseModel>>(invoices.Data);
        }

        /// <summary>
        /// Get the pdf invoice url.
        /// </summary>
        /// <param name="invoiceID">The invoiceID.</param>
        /// <returns>A invoice url.</returns>
        public async Task<string> GetUrlInvoicePDF(string invoiceID)
        {
            var invoiceResponse = await _wsPaymentRepository.GetUrlInvoicePDF(invoiceID);

            if (invoiceResponse.Data != null)
                return invoiceResponse.Data;

            // When Data holds no URL, the error uses the header message if one is present,
            // otherwise the top-level message, and carries the invoice ID in an inner exception.
            throw new WSErrorException(invoiceResponse.Header?.Message ?? invoiceResponse.Message, new System.Exception("InvoiceID: " + invoiceID));
        }

        private void clearInvoicesData()
        {
            _currentInvoices = 0;
            _totalInvoices = null;
        }
    }
}

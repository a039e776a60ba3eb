/*
 * Two asynchronous invoice calls: one returns a paged list for a request model, and the other
 * returns a string for one invoice's PDF.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Domain.Concreto.Models.Request;
using Domain.Concreto.Models.Response;

namespace Domain.Concreto.Services
{
    /// <summary>
    /// Facturas del cliente y su PDF.
    /// </summary>
    public interface IPaymentService
    {
        Task<List<InvoiceResponseModel>> GetInvoices(InvoiceRequestModel request, int page);

        Task<string> GetUrlInvoicePDF(string invoiceID);
    }
}

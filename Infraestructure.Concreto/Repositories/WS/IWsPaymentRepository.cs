using System.Collections.Generic;
using System.Threading.Tasks;
using Infraestructure.Base.DTO.Response;
using Infraestructure.Concreto.DTO.Request.Payment;
using Infraestructure.Concreto.DTO.Response.Payment;

namespace Infraestructure.Concreto.Repositories.WS
{
    /// <summary>
    /// Servicios web de pagos y facturas del módulo de concreto.
    /// </summary>
    public interface IWsPaymentRepository
    {
        Task<ResponseDTO<List<InvoiceResponseDTO>>> GetInvoices(InvoiceRequestDTO request);

        Task<ResponseDTO<string>> GetUrlInvoicePDF(string invoiceID);
    }
}

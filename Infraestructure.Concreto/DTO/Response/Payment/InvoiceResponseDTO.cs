/*
 * Describes one invoice: bill number and BillNumberSAP, nit, customer and job codes, nullable
 * emission and expiration dates, Value and AccountPorcIva as doubles, and a PDF link. No
 * attributes are set, so JSON keys follow the C# names.
 */
using System;

namespace Infraestructure.Concreto.DTO.Response.Payment
{
    public class InvoiceResponseDTO
    {
        public string BillNumber
        {
            get; set;
        }
        public string Nit
        {
            get; set;
        }
        public string CustomerCode
        {
            get; set;
        }
        public DateTime? EmisionDate
        {
            get; set;
        }
        public DateTime? ExpirationDate
        {
            get; set;
        }
        public double Value
        {
            get; set;
        }
        public string JobCode
        {
            get; set;
        }
        public double AccountPorcIva
        {
            get; set;
        }
        public string BillNumberSAP
        {
            get; set;
        }
        public string PdfLink
        {
            get; set;
        }

    }
}

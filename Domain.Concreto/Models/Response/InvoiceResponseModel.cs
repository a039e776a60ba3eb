/*
 * Describes one invoice in a search result: bill numbers, Nit, customer and job codes, emission
 * and expiration dates that stay null when absent, Value, AccountPorcIva and PdfLink.
 */
using System;

namespace Domain.Concreto.Models.Response
{
    public class InvoiceResponseModel
    {
        public string BillNumber { get; set; }
        public string Nit {get;set;}
        public string CustomerCode { get; set; }
        public DateTime? EmisionDate { get; set; }
        public DateTime? ExpirationDate { get; set; }
        public double Value { get; set; }
        public string JobCode { get; set; }
        public double AccountPorcIva { get; set; }
        public string BillNumberSAP { get; set; }
        public string PdfLink { get; set; }
    }
}

/*
 * Carries invoice search filters and paging: Nit, job, customer and bill number, emission and
 * expiration date ranges kept as strings, and Page and PageSize, which default to zero.
 */
namespace Domain.Concreto.Models.Request
{
    public class InvoiceRequestModel
    {
        public string Nit { get; set; }
        public string JobCode { get; set; }
        public string CustomerCode { get; set; }
        public string EmisionFromDate { get; set; }
        public string EmisionUntilDate { get; set; }
        public string ExpirationFromDate { get; set; }
        public string ExpirationUntilDate { get; set; }
        public string BillNumber { get; set; }
        public int Page { get; set; }
        public int PageSize { get; set; }
    }

}

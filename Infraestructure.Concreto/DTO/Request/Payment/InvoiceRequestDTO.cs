/*
 * Invoice search filter holding identifier strings, string-typed from/until bounds for emission
 * and expiration dates, a bill number, and the int paging fields Page and PageSize, which are 0
 * when unset.
 */
namespace Infraestructure.Concreto.DTO.Request.Payment
{
    public class InvoiceRequestDTO
    {
        public string Nit { set; get; }
        public string JobCode { set; get; }
        public string CustomerCode { set; get; }
        public string EmisionFromDate { get; set; }
        public string EmisionUntilDate { get; set; }
        public string ExpirationFromDate { get; set; }
        public string ExpirationUntilDate { get; set; }
        public string BillNumber { get; set; }
        public int Page { get; set; }
        public int PageSize { get; set; }
    }
}

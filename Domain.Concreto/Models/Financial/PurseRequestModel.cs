/*
 * Client code, work code and Nit sent for a purse query.
 */
namespace Domain.Concreto.Models.Financial
{
    public class PurseRequestModel
    {
        public string ClientCode { get; set; }
        public string WorkCode { get; set; }
        public string Nit { get; set; }
    }
}

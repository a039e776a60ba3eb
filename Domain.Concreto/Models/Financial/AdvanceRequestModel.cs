/*
 * Client and work codes sent to query advance payments.
 */
namespace Domain.Concreto.Models.Financial
{
    public class AdvanceRequestModel
    {
        public string ClientCode { get; set; }
        public string WorkCode { get; set; }
    }
}

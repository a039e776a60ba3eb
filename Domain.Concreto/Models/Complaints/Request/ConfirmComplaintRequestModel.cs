/*
 * Data sent to register a complaint: who files it, the order it refers to, the numeric reason id,
 * free-text detail, and contact email and phone.
 */
namespace Domain.Concreto.Models.Complaints.Request
{
    public class ConfirmComplaintRequestModel
    {
        public string AccountId { get; set; }
        public string ClientId { get; set; }
        public int ComplaintReasonId { get; set; }
        public string Detail { get; set; }
        public string Email { get; set; }
        public string OrderDate { get; set; }
        public string OrderNumber { get; set; }
        public string PhoneNumber { get; set; }
    }
}

/*
 * Fields of a new complaint about one order, identified by OrderNumber and OrderDate; the reason
 * goes as a numeric id, and the date and phone go as text.
 */
namespace Infraestructure.Concreto.DTO.Complaints.Request
{
    /// <summary>
    /// A new complaint about an order.
    /// </summary>
    public class ConfirmComplaintRequestDTO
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

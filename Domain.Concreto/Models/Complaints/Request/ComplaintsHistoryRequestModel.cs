/*
 * Filters for a complaint history query: account, client, a single complaint id, and start and end
 * dates held as text.
 */
namespace Domain.Concreto.Models.Complaints.Request
{
    public class ComplaintsHistoryRequestModel
    {
        public string AccountId { get; set; }
        public string ClientId { get; set; }
        public string ComplaintId { get; set; }
        public string EndDate { get; set; }
        public string StartDate { get; set; }
    }
}

/*
 * Filter for the complaint history query; the dates travel as text, so they must already be in the
 * format the service expects.
 */
namespace Infraestructure.Concreto.DTO.Complaints.Request
{
    /// <summary>
    /// Filter of the complaint history.
    /// </summary>
    public class ComplaintsHistoryRequestDTO
    {
        public string AccountId { get; set; }
        public string ClientId { get; set; }
        public string ComplaintId { get; set; }
        public string EndDate { get; set; }
        public string StartDate { get; set; }
    }
}

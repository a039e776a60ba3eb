/*
 * Reply to a complaint registration: a complaint id and a message.
 */
namespace Domain.Concreto.Models.Complaints.Response
{
    public class ConfirmComplaintResponseModel 
    {
        public string ComplaintId { get; set; }

        public string Message { get; set; }
    }
}

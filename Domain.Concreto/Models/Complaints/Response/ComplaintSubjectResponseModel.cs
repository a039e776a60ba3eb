/*
 * A complaint subject with a numeric id. ToString returns only the Subject text, which is null
 * when unset.
 */
namespace Domain.Concreto.Models.Complaints.Response 
{
    public class ComplaintSubjectResponseModel
    {
        public int ComplaintSubjectId { get; set; }
        public string Subject { get; set; }

        public override string ToString()
        {
            return Subject;
        }
    }
}

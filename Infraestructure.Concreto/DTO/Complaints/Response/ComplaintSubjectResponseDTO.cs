namespace Infraestructure.Concreto.DTO.Complaints.Response
{
    /// <summary>
    /// A complaint subject offered for a product and category.
    /// </summary>
    public class ComplaintSubjectResponseDTO
    {
        public int ComplaintSubjectId { get; set; }
        public string Subject { get; set; }
    }
}

namespace Infraestructure.Concreto.DTO.Complaints.Response
{
    /// <summary>
    /// Reply to a new complaint with the id it was given.
    /// </summary>
    public class ConfirmComplaintResponseDTO
    {
        public string ComplaintId { get; set; }
        public string Message { get; set; }
    }
}

namespace Infraestructure.Concreto.DTO.Complaints.Response
{
    /// <summary>
    /// The reason of a complaint, classified by product, category and subject.
    /// </summary>
    public class ComplaintReasonDTO
    {
        public string Category { get; set; }
        public int ComplaintReasonId { get; set; }
        public string Element { get; set; }
        public string Nivel { get; set; }
        public string Product { get; set; }
        public string ProductType { get; set; }
        public string Reason { get; set; }
        public string Subject { get; set; }
    }
}

/*
 * One complaint reason: its numeric id and reason text, alongside category, subject, Element,
 * Nivel, product and product type labels.
 */
namespace Domain.Concreto.Models.Complaints.Response
{
    public class ComplaintReasonModel 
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

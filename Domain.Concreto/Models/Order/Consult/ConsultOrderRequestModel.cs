/*
 * Lookup keys for one order line: date, order, customer and project codes, line and country, all
 * text.
 */
namespace Domain.Concreto.Models.Order.Consult
{
    public class ConsultOrderRequestModel
    {
        public string OrderDate { get; set; }
        public string OrderCode { get; set; }
        public string CustomerCode { get; set; }
        public string ProjectCode { get; set; }
        public string Line { get; set; }
        public string Country { get; set; }
    }
}

/*
 * Reports a contingency state, with every field, hours and minutes included, held as a string, so
 * any numeric use needs parsing.
 */
namespace Domain.Concreto.Models.Order.Contingency
{
    public class ContingencyStateResponseModel
    {
        public string HoursContingency { get; set; }
        public string IdState { get; set; }
        public string MinsContingency { get; set; }
        public string ModifiedDate { get; set; }
        public string Module { get; set; }
        public string NumEvent { get; set; }
        public string Status { get; set; }
    }
}

/*
 * Keys for a GPS lookup: InitHour, Plate, StrSegSepstring, and job, plant and client codes, all as
 * text.
 */
namespace Domain.Concreto.Models.Order.Consult
{
    public class OrderDetailGpsRequestModel
    {
        public string InitHour { get; set; }
        public string Plate { get; set; }
        public string StrSegSepstring { get; set; }
        public string JobCode { get; set; }
        public string PlantCode { get; set; }
        public string ClientCode { get; set; }
    }
}

/*
 * Filters orders by client, job and date, with initial and final register numbers.
 */
namespace Domain.Concreto.Models.Order
{
    public class OrderFilterModel
    {
        public string ClientCode { get; set; }
        public string JobCode { get; set; }
        public string Date { get; set; }
        public int InitRegister { get; set; }
        public int FinalRegister { get; set; }

    }
}

/*
 * One cancellation cause. ToString yields its Description, which is null when unset.
 */
namespace Domain.Concreto.Models.Order.Consult
{
    public class OrderCancelCausesModel
    {
        public string Description { get; set; }
        public string IdCause { get; set; }

        public override string ToString()
        {
            return Description;
        }    
    }
}

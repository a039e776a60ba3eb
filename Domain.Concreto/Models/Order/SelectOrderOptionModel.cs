/*
 * Records a selected option id with its dates and order code as strings.
 */
namespace Domain.Concreto.Models.Order
{
    public class SelectOrderOptionModel
    {
        public int SelectionId { get; set; }
        public string SelectionDate { get; set; }
        public string DeliveryDate { get; set; }
        public string OrderCode { get; set; }
    }
}

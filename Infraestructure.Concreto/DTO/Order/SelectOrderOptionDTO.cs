/*
 * Identifies a chosen option by integer id, with the selection date, delivery date and order code
 * as strings.
 */
namespace Infraestructure.Concreto.DTO.Order
{
    public class SelectOrderOptionDTO
    {
        public int SelectionId { get; set; }
        public string SelectionDate { get; set; }
        public string DeliveryDate { get; set; }
        public string OrderCode { get; set; }
    }
}

/*
 * Reply to a cancellation: created, message, order status, technical and transaction values, all
 * held as text.
 */
namespace Domain.Concreto.Models.Order.Consult
{
    public class OrderCancelResponseModel
    {
        public string Created { get; set; }
        public string Message { get; set; }
        public string OrderStatus { get; set; }
        public string Technical { get; set; }
        public string Transaction { get; set; }
    }
}

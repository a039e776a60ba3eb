/*
 * Holds an expiration date string and an optional count of future days.
 */
namespace Domain.Concreto.Models.Order.Festive
{
    public class RequestFutureDaysModel
    {
        public string ExpirationDate { get; set; }
        public int? FutureDays { get; set; }
    }
}

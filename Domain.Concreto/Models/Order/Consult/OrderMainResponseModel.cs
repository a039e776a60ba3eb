using System.Collections.Generic;

namespace Domain.Concreto.Models.Order.Consult
{
    /// <summary>
    /// One page of orders; Total is the count reported by the service, not Orders.Count.
    /// </summary>
    public class OrderMainResponseModel
    {
        public List<OrderModel> Orders { get; set; }

        public int Total { get; set; }
    }
}

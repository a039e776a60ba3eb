/*
 * Returns the new order code, date and start time of a confirmed change, with a message.
 */
using System;

namespace Domain.Concreto.Models.Order
{
    public class ConfirmModifyResponseModel
    {
        public string NewOrderCode { get; set; }
        public string NewOrderDate { get; set; }
        public DateTime NewStartTime { get; set; }
        public string Message { get; set; }
    }
}

/*
 * An order header with its detail rows, plus a check that the order can still be processed within
 * an hours limit. Validation first sets the invalid-time message. It passes at once for any later
 * calendar day. Otherwise it needs more than the limit in hours between now and Date's day plus
 * InitHour, and only that path clears the message.
 */
using System;
using System.Collections.Generic;
using Domain.Concreto.Clasess.Constants;

namespace Domain.Concreto.Models.Order.Consult
{
    public class OrderModel
    {
        public OrderHeaderModel Header { get; set; }

        public List<OrderDetailModel> Details { get; set; }

        public bool Validate(int hoursProcessLimit, out string message)
        {
            return ValidateDateTime(hoursProcessLimit, out message);
        }

        private bool ValidateDateTime(int hoursProcessLimit, out string message)
        {
            // This default message is what every failing path returns.
            message = ConcreteMessages.InvalidOrderProcessByTime;

            DateTime now = DateTime.Now;

            // An InitHour that does not parse fails.
            if (!TimeSpan.TryParse(Header.InitHour, out TimeSpan deliveryHour))
            {
                return false;
            }

            // Any later calendar day passes without checking the hour or the limit.
            if (IsHeaderDateGreaterThanNow(deliveryHour, now))
            {
                return true;
            }

            // The whole time left until the delivery is compared: with a limit of 3, a gap of
            // 3h50m passes and one of 2h59m fails. A past day or hour fails.
            if (!IsTheHoursDiferenceBetweenHeaderAndNowGreaterThanProcessLimit(hoursProcessLimit, deliveryHour, now))
            {
                return false;
            }

            message = string.Empty;

            return true;
        }

        private bool IsHeaderDateGreaterThanNow(TimeSpan deliveryHour, DateTime now)
        {
            return Header.Date.Date > now.Date;
        }

        private bool IsTheHoursDiferenceBetweenHeaderAndNowGreaterThanProcessLimit(int hoursProcessLimit, TimeSpan deliveryHour, DateTime now)
        {
            // Date's own time is dropped and InitHour is added. For example, a 10:00 delivery
            // today checked at 07:30 gives 2.5 hours, which passes a limit of 2.
            return (Header.Date.Date + deliveryHour - now).TotalHours > hoursProcessLimit;
        }
    }
}

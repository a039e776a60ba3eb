/*
 * Lists available dates with their hours, the minimum and maximum dates and the unavailable dates,
 * and nothing here checks that these agree.
 */
using System;
using System.Collections.Generic;

namespace Domain.Concreto.Models.Order.Festive
{
    public class ResponseSegmentacionModel
    {
        public List<ResponseAvailableDateModel> AvailableDates { get; set; }
        public DateTime MinDate { get; set; }
        public DateTime MaxDate { get; set; }
        public List<DateTime> NotAvailableDates { get; set; }
    }
}

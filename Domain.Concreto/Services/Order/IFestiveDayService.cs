/*
 * Mixes asynchronous loaders with synchronous range getters. GetFestiveDay and GetPostSegmentation
 * return a bare Task, so they hand no data back to the caller.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Domain.Concreto.Models;
using Domain.Concreto.Models.Order.Festive;

namespace Domain.Concreto.Services.Order
{
    /// <summary>
    /// Días festivos, segmentación, fechas y horas en que se puede pedir.
    /// </summary>
    public interface IFestiveDayService
    {
        List<ResponseAvailableDateModel> ListHour { get; }

        Task GetFestiveDay(RequestSegmentacionModel request);

        Task<List<ResponseAvailableDateModel>> GetHourLists(RequestSegmentacionModel request);

        Task GetPostSegmentation(RequestSegmentacionModel request, bool reloadDates = false);

        RangeDateModel GetOrderDateRange(AccountModel accountModel);

        /// <summary>
        /// This is synchronous and takes only the chosen date, while the date-range getter takes an
        /// account.
        /// </summary>
        RangeTimeModel GetOrderTimeRange(DateTime selectedDate);
    }
}

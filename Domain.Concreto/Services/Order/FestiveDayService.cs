/*
 * Works out which dates and hours an order may use, based on dates that a repository marks as
 * unavailable or available. GetFestiveDay or GetPostSegmentation must run first. They fill
 * ListFestiveDays, and GetPostSegmentation also fills ListHour; GetOrderDateRange then reads both.
 * GetFestiveDay also keeps the reply whose MinDate and MaxDate bound the range. GetOrderTimeRange
 * does not depend on this state.
 */
using AutoMapper;
using Common.Base.Dependencies.Mapper;
using Common.Base.Exceptions;
using Domain.Concreto.Models;
using Domain.Concreto.Models.Order;
using Domain.Concreto.Models.Order.Festive;
using Infraestructure.Concreto.DTO.Order.Festive;
using Infraestructure.Concreto.DTO.Response;
using Infraestructure.Concreto.Repositories.WS.Order;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Domain.Concreto.Services.Order
{
    public class FestiveDayService : IFestiveDayService
    {
        private readonly IWsFestiveDayRepository _wsFestiveDayRepository;
        private readonly IMapper _mapper;
        /// <summary>
        /// Set only by GetFestiveDay. While it is null, GetOrderDateRange uses today for both ends
        /// of the range.
        /// </summary>
        private ResponseSegmentacionDTO _responseFestive;
        /// <summary>
        /// Holds the last mapped GetPostSegmentation reply, which is reused until reloadDates is
        /// true.
        /// </summary>
        private Domain.Concreto.Models.Order.Festive.ResponseSegmentacionModel _segmentationResponse;
        public List<DateTime> ListFestiveDays { get; set; }
        public List<ResponseAvailableDateModel> ListHour { get; set; }
        public int Day { get; set; }
        public int Month { get; set; }
        public int Year { get; set; }
        public FestiveDayService(IWsFestiveDayRepository wsFestiveDayRepository, IMapperDependency mapperDependency)
        {
            _wsFestiveDayRepository = wsFestiveDayRepository;
            _mapper = mapperDependency.GetMapper();
        }

        public async Task GetFestiveDay(Domain.Concreto.Models.Order.Festive.RequestSegmentacionModel request)
        {
            var requestDTO = _mapper.Map<RequestSegmentacionDTO>(request);
            _responseFestive = await _wsFestiveDayRepository.GetFestiveDays(requestDTO);
            // Dates arrive as strings and are parsed with the invariant culture. A value that
            // cannot be parsed throws FormatException and leaves ListFestiveDays unchanged.
            ListFestiveDays = _responseFestive.NotAvailableDates.Select(date => DateTime.Parse(date, System.Globalization.CultureInfo.InvariantCulture)).ToList();
        }

        public async Task<List<Domain.Concreto.Models.Order.Festive.ResponseAvailableDateModel>> GetHourLists(Domain.Concreto.Models.Order.Festive.RequestSegmentacionModel request)
        {
            var requestDTO = _mapper.Map<RequestSegmentacionDTO>(request);
            var response = await _wsFestiveDayRepository.GetSegmentationByDate(requestDTO);
            // Unlike GetPostSegmentation, this result is only returned and does not update
            // ListHour.
            return _mapper.Map< List<Domain.Concreto.Models.Order.Festive.ResponseAvailableDateModel>>(response.AvailableDates);
        }

        public async Task GetPostSegmentation(Domain.Concreto.Models.Order.Festive.RequestSegmentacionModel request, bool reloadDates = false)
        {
            var requestDTO = _mapper.Map<RequestSegmentacionDTO>(request);
            // Later calls skip the repository unless reloadDates is true, even when the request
            // differs from the one that filled the cache.
            if(reloadDates == false && _segmentationResponse != null)
            {
                ListFestiveDays = _segmentationResponse.NotAvailableDates;
                ListHour = _segmentationResponse.AvailableDates;
            }
            else
            {
                var response = await _wsFestiveDayRepository.GetPostSegmentacion(requestDTO);
                _segmentationResponse = _mapper.Map<Domain.Concreto.Models.Order.Festive.ResponseSegmentacionModel>(response);
                ListFestiveDays = _segmentationResponse.NotAvailableDates;
                ListHour = _segmentationResponse.AvailableDates;
            }
        }

        public RangeDateModel GetOrderDateRange(AccountModel accountModel)
        {
            DateTime now = DateTime.Now;
            // Adding 18 hours moves the date forward early: from 06:00 local time onward,
            // todayInColombia is already the next calendar day.
            now = now.AddHours(18);
            DateTime todayInColombia = now.Date;
            ValidateAccountDateState(accountModel, todayInColombia);
            // A null list means neither GetFestiveDay nor GetPostSegmentation has filled it yet.
            if(ListFestiveDays == null)
            {
                throw new WsControlledErrorException("Error al obtener las fechas");
            }

            DateTime finalDate = _responseFestive?.MaxDate ?? todayInColombia;
            DateTime initialDate = _responseFestive?.MinDate ?? todayInColombia;
            var newRange = new RangeDateModel
            {
                InitDate = initialDate,
                FinalDate = finalDate
            };
            if(this.ListHour != null && this.ListHour.Any())
            {
                // Enabled dates come from ListHour, minus any date that exactly equals an
                // unavailable date, time of day included. Except also removes duplicates.
                newRange.EnabledDates = ListHour.Select(day => day.Date).Except(ListFestiveDays).ToList();
            }
            else
            {
                // The day count is inclusive: an initial date on day 2 and a final date on day 5
                // give (5 − 2) + 1 = 4 offsets. If finalDate is more than one day before
                // initialDate, the count is negative and Enumerable.Range throws.
                var dateRange = Enumerable.Range(0, (finalDate - initialDate.Date).Days + 1);
                // Each offset is added to initialDate with its time of day kept, but the
                // unavailable check compares only the date part.
                newRange.EnabledDates = dateRange.Select(offset => initialDate.AddDays(offset)).Where(dt => !ListFestiveDays.Contains(dt.Date)).ToList();
            }
            return newRange;
        }

        private void ValidateAccountDateState(AccountModel accountModel, DateTime date)
        {
            // ParseExact throws when ExpirationDate is null or not in yyyy-MM-dd form, so such an
            // account fails before any range is built.
            var accountExpirationDate = DateTime.ParseExact(accountModel.ExpirationDate, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
            if (date.Date > accountExpirationDate.Date)
            {
                throw new WsControlledErrorException("La cuenta seleccionada ya caducó. Por favor seleccione otra");
            }
        }

        public RangeTimeModel GetOrderTimeRange(DateTime selectedDate)
        {
            DateTime now = DateTime.Now;
            now = now.AddHours(18);
            TimeSpan start, end;
            // Both dates are compared as yyyy-MM-dd text, so the time of selectedDate is ignored.
            if (selectedDate.ToString("yyyy-MM-dd") == now.ToString("yyyy-MM-dd"))
            {
                var selectedHour = now.Hour;
                // On the shifted current day, the earliest time is the current shifted hour
                // rounded down; for example, 10:40 gives 10:00.
                start = new TimeSpan(selectedHour, 0, 0);
                end = new TimeSpan(23, 59, 0);
            }
            else
            {
                start = new TimeSpan(0, 0, 0);
                end = new TimeSpan(23, 59, 0);
            }
            return new RangeTimeModel
            {
                InitTime = start,
                FinalTime = end
            };
        }
    }
    public class RangeDateModel
    {
        public DateTime InitDate { get; set; }
        public DateTime FinalDate { get; set; }
        public List<DateTime> EnabledDates { get; set; }
        public List<DateTime> DisabledDates { get; set; }
    }
    public class RangeTimeModel
    {
        public TimeSpan InitTime { get; set; }
        public TimeSpan FinalTime { get; set; }
    }
}

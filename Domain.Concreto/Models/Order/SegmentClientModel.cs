/*
 * Describes a client segment for a city and date, with four start and end time pairs and a
 * percentage kept as a string.
 */
using System;

namespace Domain.Concreto.Models.Order
{
    public class SegmentClientModel
    {
        public string SegmentCode { get; set; }
        public string City { get; set; }
        public DateTime Date { get; set; }
        /// <summary>
        /// TimeSpan fields default to zero, so an unset segment reads as starting and ending at
        /// 00:00:00.
        /// </summary>
        public TimeSpan SegmentOneStart { get; set; }
        public TimeSpan SegmentOneEnd { get; set; }
        public TimeSpan SegmentTwoStart { get; set; }
        public TimeSpan SegmentTwoEnd { get; set; }
        public TimeSpan SegmentThreeStart { get; set; }
        public TimeSpan SegmentoThreeEnd { get; set; }
        public TimeSpan SegmentFourStart { get; set; }
        public TimeSpan SegmentFourEnd { get; set; }
        public string Percentage { get; set; }
    }
}

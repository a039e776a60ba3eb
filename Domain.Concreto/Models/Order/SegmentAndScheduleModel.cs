/*
 * Groups a client segment with an hour-keyed schedule of string lists.
 */
using System.Collections.Generic;

namespace Domain.Concreto.Models.Order
{
    public class SegmentAndScheduleModel
    {
        public SegmentClientModel Segment { get; set; }
        public Dictionary<int, List<string>> Schedule { get; set; }
    }
}

/*
 * Holds one list of strings per hour of the day in twenty-four properties, Hour0 through Hour23,
 * and GetSchedule turns them into a dictionary keyed by hour. The returned dictionary has the same
 * type as the Schedule properties of OrderInformationModel and SegmentAndScheduleModel.
 */
using System.Collections.Generic;

namespace Domain.Concreto.Models.Order.Festive
{
    public class ResponseSegmentedHoursModel
    {
        public List<string> Hour0 { get; set; }
        public List<string> Hour1 { get; set; }
        public List<string> Hour2 { get; set; }
        public List<string> Hour3 { get; set; }
        public List<string> Hour4 { get; set; }
        public List<string> Hour5 { get; set; }
        public List<string> Hour6 { get; set; }
        public List<string> Hour7 { get; set; }
        public List<string> Hour8 { get; set; }
        public List<string> Hour9 { get; set; }
        public List<string> Hour10 { get; set; }
        public List<string> Hour11 { get; set; }
        public List<string> Hour12 { get; set; }
        public List<string> Hour13 { get; set; }
        public List<string> Hour14 { get; set; }
        public List<string> Hour15 { get; set; }
        public List<string> Hour16 { get; set; }
        public List<string> Hour17 { get; set; }
        public List<string> Hour18 { get; set; }
        public List<string> Hour19 { get; set; }
        public List<string> Hour20 { get; set; }
        public List<string> Hour21 { get; set; }
        public List<string> Hour22 { get; set; }
        public List<string> Hour23 { get; set; }

        /// <summary>
        /// Builds a new dictionary on every call with exactly the keys 0 to 23, each mapped to its
        /// matching property, so schedule[7] is Hour7. The lists are stored by reference, not
        /// copied, so adding to schedule[7] also changes Hour7. A null property gives a null value
        /// under its key rather than a missing key. Reassigning a property after the call leaves an
        /// already returned dictionary unchanged.
        /// </summary>
        public Dictionary<int, List<string>> GetSchedule()
        {
            return new Dictionary<int, List<string>>() {
                { 0, Hour0 },
                { 1, Hour1 },
                { 2, Hour2 },
                { 3, Hour3 },
                { 4, Hour4 },
                { 5, Hour5 },
                { 6, Hour6 },
                { 7, Hour7 },
                { 8, Hour8 },
                { 9, Hour9 },
                { 10, Hour10 },
                { 11, Hour11 },
                { 12, Hour12 },
                { 13, Hour13 },
                { 14, Hour14 },
                { 15, Hour15 },
                { 16, Hour16 },
                { 17, Hour17 },
                { 18, Hour18 },
                { 19, Hour19 },
                { 20, Hour20 },
                { 21, Hour21 },
                { 22, Hour22 },
                { 23, Hour23 }
            };
        }
    }
}

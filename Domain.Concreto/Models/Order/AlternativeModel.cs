/*
 * Describes one day of delivery alternatives: display strings for the day next to a DateTime, the
 * AlternativeOptionModel choices for that day and the OptionId that is selected.
 */
using System;
using System.Collections.Generic;

namespace Domain.Concreto.Models.Order
{
    public class AlternativeModel
    {
        public string GroupDate { get; set; }
        public string GroupDay { get; set; }
        public string GroupMonthYear { get; set; }
        /// <summary>
        /// DateString and Date are separate properties, and nothing in the class keeps them in
        /// agreement.
        /// </summary>
        public string DateString { get; set; }
        public DateTime Date { get; set; }
        public List<AlternativeOptionModel> AlternativeOptionList { get; set; }
        /// <summary>
        /// OptionIdSelected is a plain int, so it is 0 until set, and nothing here checks it
        /// against the OptionId values in AlternativeOptionList.
        /// </summary>
        public int OptionIdSelected { get; set; }
        public string AccountAddress { get; set; }
        public bool IsOpenCell { get; set; }
        public bool IsWaitingPlant { get; set; }
        public string WaitingPlantMessage { get; set; }
        public string TokenModify { get; set; }
        public bool IsPreferential { get; set; }
    }
}

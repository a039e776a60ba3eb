/*
 * Carries one alert: its id, active flag, start and end dates, target section, modal text, image
 * URL and type, plus city, zone and criteria strings.
 */
using System;

namespace Domain.Base.Response.Alerts
{
    public class GeneralAlertsResponseModel
    {

        public int AlertID { get; set; }
        public bool AlertState { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime FinalDate { get; set; }
        public int SectionID { get; set; }
        public string ModalText { get; set; }
        public string ModalImageURL { get; set; }
        /// <summary>
        /// Only the creation and update dates are nullable, so they can stay null instead of
        /// holding DateTime.MinValue.
        /// </summary>
        public DateTime? CreationDate { get; set; }
        public DateTime? UpdateDate { get; set; }
        public int ModalTypeID { get; set; }
        public string ModalTypeName { get; set; }
        public string City{ get; set; }
        public string Zone{ get; set; }
        public string Criteria { get; set; }
        public bool IsExpirationAlert { get; set; }

    }
}

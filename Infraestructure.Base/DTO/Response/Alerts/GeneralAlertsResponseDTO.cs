/*
 * Plain data for one alert with no logic. Only the creation and update dates are nullable.
 */
using System;

namespace Infraestructure.Base.DTO.Response.Alerts
{
    /// <summary>
    /// Alerta general de una sección de la aplicación, tal como la envía el servicio.
    /// </summary>
    public class GeneralAlertsResponseDTO
    {
        public int AlertID { get; set; }
        public bool AlertState { get; set; }
        /// <summary>
        /// StartDate and FinalDate are not nullable, so a missing value becomes DateTime.MinValue.
        /// </summary>
        public DateTime StartDate { get; set; }
        public DateTime FinalDate { get; set; }
        public int SectionID { get; set; }
        public string ModalText { get; set; }
        public string ModalImageURL { get; set; }
        /// <summary>
        /// CreationDate and UpdateDate are nullable and stay null when no value is assigned.
        /// </summary>
        public DateTime? CreationDate { get; set; }
        public DateTime? UpdateDate { get; set; }
        public int ModalTypeID { get; set; }
        public string ModalTypeName { get; set; }
        public string City { get; set; }
        public string Zone { get; set; }
        public string Criteria { get; set; }
        public bool IsExpirationAlert { get; set; }
    }
}

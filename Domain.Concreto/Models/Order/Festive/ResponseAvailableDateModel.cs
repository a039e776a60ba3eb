using System;

namespace Domain.Concreto.Models.Order.Festive
{
    /// <summary>
    /// Es la respuesta de la consultaDeFestivos
    /// que muestran las fechas y los horarios por día,
    /// si son festivos o no
    /// </summary>
    public class ResponseAvailableDateModel
    {
        /// <summary>
        /// One day with its hours as text.
        /// </summary>
        public DateTime Date { get; set; }
        public ResponseSegmentedHoursModel Hours { get; set; }
    }
}

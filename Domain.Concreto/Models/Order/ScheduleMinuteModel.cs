namespace Domain.Concreto.Models.Order
{
    /// <summary>
    /// A time value (minutes within an hour) with its display text.
    /// </summary>
    public class ScheduleMinuteModel
    {
        public string Description { get; set; }
        public string Time { get; set; }

        /// <summary>
        /// Returns the description, so lists bound to this type show the text.
        /// </summary>
        public override string ToString()
        {
            return $"{this.Description}";
        }
    }
}

/*
 * Pairs an hour number with a description.
 */
namespace Domain.Concreto.Models.Order
{
    public class ScheduleHourModel
    {
        public string Description { get; set; }
        public int Hour { get; set; }

        /// <summary>
        /// Shows only Description, and a null Description gives an empty string rather than null.
        /// </summary>
        public override string ToString()
        {
            return $"{this.Description}";
        }
    }
}

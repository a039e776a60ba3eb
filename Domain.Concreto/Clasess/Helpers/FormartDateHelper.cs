/*
 * Converts slash-separated month/day/year text to year-month-day text, and uses it to test whether
 * a requested date and hour is still acceptable today.
 */
using System;

namespace Domain.Concreto.Clasess.Helpers
{
    public class FormartDateHelper
    {
        public static string FormatDate(string date)
        {
            // Expects exactly MM/dd/yyyy text. Fewer than three parts throws
            // IndexOutOfRangeException.
            var fechas = date.Split('/');
            return $"{fechas[2]}-{fechas[0]}-{fechas[1]}";
        }

        public static bool ValidateDateToday(string date, string hour)
        {
            DateTime requestedDateTime = Convert.ToDateTime(FormatDate(date) + " "+hour);
            DateTime now = DateTime.Now;
            TimeSpan difference = requestedDateTime - now;
            var hours = difference.TotalHours;
            bool result = true;
            // Only a time earlier today can fail, and only when it is two or more hours past. For
            // example, 1.5 hours ago passes and 2 hours ago fails. Other days, including past
            // ones, return true.
            if (requestedDateTime.ToString("yyyy-MM-dd") == now.ToString("yyyy-MM-dd") && hours < 0)
            {
                if (hours * -1 >= 2)
                {
                    result = false;
                }
            }
            return result;
        }
    }
}

using System;

namespace Common.Base.Helper
{
    /// <summary>
    /// Utilidades de fechas.
    /// </summary>
    public static class DateHelper
    {
        private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Convierte segundos desde el 1 de enero de 1970 (UTC) en una fecha UTC.
        /// </summary>
        public static DateTime ConvertFromUnixSecondsTimestamp(int seconds)
        {
            return UnixEpoch.AddSeconds(seconds);
        }
    }
}

using System;
using System.Collections.Generic;
using Common.Base.Enum;

namespace Domain.Base.Services.PortalLogin
{
    /// <summary>
    /// How long each locally cached data set stays fresh after its update date.
    /// </summary>
    public class UpdateDatesDictionary
    {
        /// <summary>
        /// Lifetime of a data set that has no entry below.
        /// </summary>
        public static readonly TimeSpan DefaultTime = TimeSpan.FromHours(1);

        private readonly Dictionary<UpdateDatesEnum, TimeSpan> _times = new Dictionary<UpdateDatesEnum, TimeSpan>
        {
            // The user's projects: new projects appear within a few hours.
            { UpdateDatesEnum.AccountList, TimeSpan.FromHours(4) },
            // The portal's applications, their terms and role catalogues change rarely.
            { UpdateDatesEnum.Applications, TimeSpan.FromDays(1) },
            { UpdateDatesEnum.ApplicationInfoCemento, TimeSpan.FromDays(1) },
            { UpdateDatesEnum.ApplicationInfoConcreto, TimeSpan.FromDays(1) },
            { UpdateDatesEnum.AccecValue, TimeSpan.FromHours(1) },
            { UpdateDatesEnum.News, TimeSpan.FromHours(1) },
            // The signed-in user, profile and roles: reused for two hours, then reloaded so
            // granted permissions show up.
            { UpdateDatesEnum.USER_EXISTS, TimeSpan.FromHours(2) },
            { UpdateDatesEnum.Cemento, TimeSpan.FromDays(1) },
        };

        public TimeSpan GetTime(UpdateDatesEnum id)
        {
            return _times.TryGetValue(id, out var time) ? time : DefaultTime;
        }
    }
}

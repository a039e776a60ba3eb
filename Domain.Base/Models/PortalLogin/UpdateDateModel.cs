using System;

namespace Domain.Base.Models.PortalLogin
{
    /// <summary>
    /// When a cached data set was last refreshed (UTC). UpdateDate is the UpdateDatesEnum value.
    /// </summary>
    public class UpdateDateModel
    {
        public int UpdateDate { get; set; }

        public DateTime Date { get; set; }
    }
}

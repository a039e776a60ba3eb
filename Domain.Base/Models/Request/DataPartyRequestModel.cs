using System;
using Domain.Base.Models.DataParty;

namespace Domain.Base.Models.Request
{
    /// <summary>
    /// A usage event sent to the customer analytics service: where it happened and for which
    /// account.
    /// </summary>
    public class DataPartyRequestModel
    {
        public string Email { get; set; }

        public string Nit { get; set; }

        public string Module { get; set; }

        public string Page { get; set; }

        public string Section { get; set; }

        public DateTime Date { get; set; }

        public DataPartyAccountModel Account { get; set; }
    }
}

/*
 * Purse figures for one query, all held as text. Balances come in age buckets named by their
 * ranges (1_15 through 121_360, over 360, and current). Then come pending orders,
 * dispatched-unbilled and programmed-not-invoiced amounts, the purse total, the past-due
 * portfolio, available quota and available credit.
 */
namespace Domain.Concreto.Models.Financial
{
    public class PurseResponseModel
    {
        public string Age_1_15 { get; set; }

        public string Age_16_30 { get; set; }

        public string Age_31_60 { get; set; }

        public string Age_61_90 { get; set; }

        public string Age_91_120 { get; set; }

        public string Age_121_360 { get; set; }

        public string AgeMore360 { get; set; }

        public string AgeCurrent { get; set; }

        public string PendingOrders { get; set; }

        public string DispatchedUnbilled { get; set; }

        public string ProgrammedNotInvoiced { get; set; }

        public string PurseTotal { get; set; }

        public string PastDuePortfolio { get; set; }

        public string AvailableQuota { get; set; }

        public string CreditAvailable { get; set; }
    }
}

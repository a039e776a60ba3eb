/*
 * Holds one account's data as plain properties, and its ToString shows the trimmed WorkName.
 */
namespace Domain.Concreto.Models
{
    public class AccountModel
    {
        public string ChildCode { get; set; }
        public string WorkName { get; set; }
        public string ClientCode { get; set; }
        public bool IsExpired { get; set; }
        /// <summary>
        /// Stored as text. FestiveDayService.ValidateAccountDateState parses it with the exact
        /// format yyyy-MM-dd and rejects the account once the current date is later.
        /// </summary>
        public string ExpirationDate { get; set; }
        public double? NumberLoad { get; set; }
        public bool IsFavorite { get; set; }
        public double? MinBomb { get; set; }
        public double? FutureDays { get; set; }
        public bool ViewPricing { get; set; }
        public string AdvisorCode { get; set; }
        public string City { get; set; }
        public string CustomerName { get; set; }
        public bool IsPricing { get; set; }
        public string JobAddress { get; set; }
        public decimal LoadSize { get; set; }
        public string Nit { get; set; }
        public string Segment { get; set; }
        public bool SuggestProduct { get; set; }
        public string Type { get; set; }
        public string Zone { get; set; }
        public string EnabledPO { get; set; }

        public override string ToString()
        {
            // The null-conditional operator makes a null WorkName return null instead of throwing,
            // and Trim drops surrounding spaces.
            return WorkName?.Trim();
        }
    }
}

using SQLite;

namespace Infraestructure.Concreto.Entities
{
    /// <summary>
    /// A project account stored locally. The table is emptied and filled again on every sync
    /// (insert only), so the key is a local auto-increment id; ChildCode (the project code, used to
    /// look an account up) is indexed.
    /// </summary>
    [Table("Account")]
    public class AccountEntity
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        [Indexed]
        public string ChildCode { get; set; }
        public string WorkName { get; set; }
        public string ClientCode { get; set; }
        public bool IsExpired { get; set; }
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
    }
}

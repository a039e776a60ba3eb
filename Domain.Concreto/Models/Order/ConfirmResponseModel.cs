/*
 * Holds the reply to an order confirmation: status, sequence, transaction, creation date, message
 * and URLs, all as strings.
 */
namespace Domain.Concreto.Models.Order
{
    public class ConfirmResponseModel
    {

        public string CreationDate { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// Qualification is the only field that is not a string.
        /// </summary>
        public bool Qualification { get; set; }
        public string Message { get; set; }
        public string Nit { get; set; }
        public string OrderStatus { get; set; }
        public string Sequence { get; set; }
        public string Transaction { get; set; }
        public string UrlBase { get; set; }
        public string UrlQualification { get; set; }

    }
}

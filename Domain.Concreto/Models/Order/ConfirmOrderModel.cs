/*
 * Carries what is sent to confirm an order: load sizes, a purchase-order number, an email and
 * ClienteInfoContract client details.
 */
using Base.Infraestructure.DTO.Request.Order;

namespace Domain.Concreto.Models.Order
{
    public class ConfirmOrderModel
    {
        public string Source { get; set; }
        public bool ShowConfirmed { get; set; }
        public decimal[] LoadSized { get; set; }
        public string PONumber { get; set; }
        public string Email { get; set; }

        public ClienteInfoContract ClienteInfo { get; set; }
    }
}

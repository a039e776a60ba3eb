/*
 * Holds confirmation input without JsonProperty attributes, so its JSON keys follow the C# names.
 * ClienteInfo embeds a ClienteInfoContract from the Base.Infraestructure request namespace.
 */
using Base.Infraestructure.DTO.Request.Order;
using System;

namespace Infraestructure.Concreto.DTO.Order
{
    public class ConfirmOrderDTO
    {
        public string Source { get; set; }
        public string Notes { get; set; }
        public Boolean ShowConfirmed { get; set; }
        public Boolean Confirmed { get; set; }
        public decimal[] LoadSized { get; set; }
        public string PONumber { get; set; }
        public string Email { get; set; }
        public ClienteInfoContract ClienteInfo { get; set; }
    }
}

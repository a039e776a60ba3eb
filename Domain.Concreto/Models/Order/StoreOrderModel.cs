/*
 * Carries what is stored for an order: product, project, quantity, adjustment, delivery and
 * spacing choices, pour method, edit mode, and a RequestSegmentacionModel for its dates and hours.
 */
using Domain.Concreto.Models.Order.Festive;
using System;

namespace Domain.Concreto.Models.Order
{
    public class StoreOrderModel
    {
        public string AdjustQuantity { get; set; }

        public string Date { get; set; }

        public string ProductId { get; set; }

        public string ProjectId { get; set; }

        /// <summary>
        /// String and string are the same type, and the quantities and dates here are all text.
        /// </summary>
        public String Quantity { get; set; }

        public bool RequireAdjust { get; set; }

        public String SelectDelivery { get; set; }

        public String SelectedSpacing { get; set; }

        public string SelectCode { get; set; }

        public string Source { get; set; }

        public bool UniqueTrip { get; set; }

        public bool UseBomb { get; set; }

        public string MaxDate { get; set; }

        public RequestSegmentacionModel DateAndHours { get; set; }

        public bool EditMode { get; set; }

        public string SelectedPourMethod { get; set; }
    }
}

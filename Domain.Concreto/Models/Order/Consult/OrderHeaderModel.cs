/*
 * Header of an order: client, project and product, the schedule date and InitHour, quantities,
 * dispatch counts and state, plus flags for showing the cancel, claim, confirm and modify buttons.
 */
using System;

namespace Domain.Concreto.Models.Order.Consult
{
    public class OrderHeaderModel
    {
        public string SnAdjust { get; set; }
        public bool ShowButtonCancel { get; set; }
        public bool ShowButtonClaim { get; set; }
        public bool ShowButtonConfirm { get; set; }
        public bool ShowButtonModify { get; set; }
        public string ClientCode { get; set; }
        public string ClientName { get; set; }
        /// <summary>
        /// OrderModel validation uses only the day part of Date and takes the hour from InitHour.
        /// </summary>
        public DateTime Date { get; set; }
        public double DispatchesMade { get; set; }
        public double TotalDispatchNumber { get; set; }
        public string OrderLine { get; set; }
        public string OrderNumber { get; set; }
        public string ProductCode { get; set; }
        public string ProductName { get; set; }
        public string Use { get; set; }
        public string ProjectCode { get; set; }
        public string ProjectName { get; set; }
        public decimal TotalQuantityDispatch { get; set; }
        /// <summary>
        /// This is text, and the confirm request parses it with the invariant culture, so it needs
        /// a dot decimal separator.
        /// </summary>
        public string TotalOrderQuantity { get; set; }
        public bool OrderId { get; set; }
        /// <summary>
        /// Must parse as a TimeSpan, such as "14:30", or order validation fails.
        /// </summary>
        public string InitHour { get; set; }
        public int StateEnum { get; set; }
        public string State { get; set; }
        public string NumberLines { get; set; }
        public string Interval { get; set; }
        public string Type { get; set; }
    }
}

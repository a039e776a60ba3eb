/*
 * Holds an order's details: account, address, product and usage, pour method, date, time, hours
 * and minutes, quantity, adjustment and interval settings, purchase-order values and an hour-keyed
 * schedule.
 */
using Domain.Concreto.Models.Order.Contingency;
using Domain.Concreto.Models.Product;
using System;
using System.Collections.Generic;

namespace Domain.Concreto.Models.Order
{
    public class OrderInformationModel
    {
        #region Properties
        /// <summary>
        /// IsInContingency is a ContingencyStateResponseModel rather than a bool, so it stays null
        /// until it is set.
        /// </summary>
        public ContingencyStateResponseModel IsInContingency { get; set; }
        public AccountModel Account { get; set; }
        public string Address { get; set; }
        public bool Adjusment { get; set; }
        public string AdjustQuantity { get; set; }
        public bool Bomb { get; set; }
        public PourMethodModel PourMehotd { get; set; }
        public DateTime Date { get; set; }
        public IList<string> Hours { get; set; }
        public string Interval { get; set; }
        public IList<string> Minutes { get; set; }
        public bool NeedsAdjusment { get; set; }
        public bool NeedsInterval { get; set; }
        public bool OneTrip { get; set; }
        public ProductResponseModel Product { get; set; }
        public TypeUseResponseModel ProductUse { get; set; }
        /// <summary>
        /// Quantity is a double while CurrentQuantity is a decimal, so comparing the two needs a
        /// conversion.
        /// </summary>
        public double Quantity { get; set; }
        /// <summary>
        /// Schedule has the dictionary shape that ResponseSegmentedHoursModel.GetSchedule returns.
        /// </summary>
        public Dictionary<int, List<string>> Schedule { get; set; }
        public TimeSpan Time { get; set; }
        public decimal CurrentQuantity { get; set; }
        public string CurrentPO { get; set; }
        public string NewPurchaseOrder { get; set; }
        #endregion
    }
}

/*
 * Holds the state of an order being confirmed as plain mutable properties with no logic of its
 * own: the order and its loads, the price, the chosen option and its details, a token and the web
 * order.
 */
using System.Collections.Generic;
using Domain.Concreto.Models.Order;
using LibraryShared.Enums;

namespace LibraryShared.Concret.Classes.Models
{
    public class ConfirmOrderModel
    {
        #region -- Public properties --
        public bool EnabledConfirm { get; set; }
        public bool EnabledPurchaseOrder { get; set; }
        public bool IsWaitingPlant { get; set; }
        public List<LoadModel> Loads { get; set; }
        public OrderInformationModel Order { get; set; }
        public string OrderCode { get; set; }
        public decimal Price { get; set; }
        public OptionEnum SelectedOption { get; set; }
        public int SelectedOptionId { get; set; }
        public string SelectedOptionMessage { get; set; }
        /// <summary>
        /// The option date and time are kept as strings, and no format is enforced here.
        /// </summary>
        public string SelectedOptionDate { get; set; }
        public string SelectedOptionTime { get; set; }
        public string Token { get; set; }
        public WebOrderModel WebOrder { get; set; }
        /// <summary>
        /// Current and new values sit side by side, for quantity here and purchase order below, and
        /// nothing in this class compares or links them.
        /// </summary>
        public decimal CurrentQuantity { get; set; }
        public decimal NewQuantity { get; set; }
        public string CurrentPO { get; set; }
        public string NewPurchaseOrder { get; set; }
        #endregion
    }
}

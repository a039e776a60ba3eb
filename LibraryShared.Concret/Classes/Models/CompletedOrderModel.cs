/*
 * Carries the outcome of a finished order as plain settable properties: the order details, its
 * code and price, delivery date, waiting and contingency flags, and the confirmation response.
 */
using Domain.Concreto.Models.Order;

namespace LibraryShared.Concret.Classes.Models
{
    public class CompletedOrderModel
    {
        #region -- Public properties --
        public bool Bomb { get; set; }
        public string DeliveryDate { get; set; }
        public bool IsWaitingPlant { get; set; }
        public bool IsInContingency { get; set; }
        public OrderInformationModel Order { get; set; }
        public string OrderCode { get; set; }
        public decimal Price { get; set; }
        public ConfirmResponseModel Response { get; set; }
        #endregion
    }
}

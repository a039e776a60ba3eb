/*
 * Carries a request to confirm a change to an order: the current and new quantities, the current
 * and new purchase-order numbers, a cancellation value and the load sizes.
 */
using System.Collections.Generic;

namespace Domain.Concreto.Models.Order
{
    public class ConfirmModifyRequestModel
    {
        public string TypeApp { get; set; }
        public string Option { get; set; }
        public string Date { get; set; }
        /// <summary>
        /// LoadSized holds ints here but decimals in ConfirmOrderModel, so the two are not
        /// interchangeable without a conversion.
        /// </summary>
        public List<int> LoadSized { get; set; }
        public string Token { get; set; }
        public int Cancelled { get; set; }
        public string Country { get; set; }
        public decimal CurrentQuantity { get; set; }
        public decimal NewQuantity { get; set; }
        public string CurrentPO { get; set; }
        public string NewPurchaseOrder { get; set; }

        
    }


}

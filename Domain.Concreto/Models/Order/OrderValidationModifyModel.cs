/*
 * Pairs a validity flag and a message with the order step to go to next.
 */
using Common.Base.Enum.Order;

namespace Domain.Concreto.Models.Order
{
    public class OrderValidationModifyModel
    {
        #region Properties
        public string Message { get; set; }
        public bool IsValid { get; set; }
        /// <summary>
        /// NextStep is not nullable, so it holds the enum's zero value when it is not set.
        /// </summary>
        public OrderStepEnum NextStep { get; set; }
        #endregion
    }
}

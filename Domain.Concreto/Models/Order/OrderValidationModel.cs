/*
 * Pairs a validity flag with a message string.
 */
namespace Domain.Concreto.Models.Order
{
    public class OrderValidationModel
    {
        #region Properties
        public string Message { get; set; }
        public bool IsValid { get; set; }
        #endregion


    }
}

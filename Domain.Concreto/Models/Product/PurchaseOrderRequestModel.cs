/*
 * Carries a job code and a product code for a purchase-order request.
 */
namespace Domain.Concreto.Models.Product
{
    public class PurchaseOrderRequestModel
    {
        public string JobCode { get; set; }

        public string ProductCode { get; set; }
    }
}

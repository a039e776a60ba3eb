/*
 * Carries a country and a project id for a product request.
 */
namespace Domain.Concreto.Models.Product
{
    public class ProductsMelviraRequestModel
    {
        #region Properties
        public string Country { get; set; }
        public string ProjectId { get; set; }
        #endregion
    }
}

/*
 * Describes a product by code, name, a separate combined code-and-name string, item type, minimum
 * quantity, Psi and Slump, all as strings.
 */
namespace Domain.Concreto.Models.Product
{
    public class ProductsMelviraResponseModel
    {
        #region Properties
        public string Code { get; set; }

        public string CodeAndName { get; set; }

        public string ItemType { get; set; }

        public string MinQuantity { get; set; }

        public string Name { get; set; }

        public string Psi { get; set; }

        public string Slump { get; set; }
        #endregion
    }
}

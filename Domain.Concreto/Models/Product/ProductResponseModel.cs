/*
 * Describes a product by city, code, name, description, image, PDF, resistance, settlement, size
 * and top, with a negotiated price kept as a string.
 */
namespace Domain.Concreto.Models.Product
{
    public class ProductResponseModel
    {

        #region Properties
        public string City { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public string Image { get; set; }
        public string Name { get; set; }
        public string NegotiatedPrice { get; set; }
        public string PDF { get; set; }
        /// <summary>
        /// Quantity is nullable, so null means no quantity was given.
        /// </summary>
        public decimal? Quantity { get; set; }
        public string Resistence { get; set; }
        public string Settlement { get; set; }
        public string Size { get; set; }
        public string Top { get; set; }
        #endregion

        /// <summary>
        /// Shows only Name, and a null Name gives an empty string.
        /// </summary>
        public override string ToString()
        {
            return $"{this.Name}";
        }
    }
}

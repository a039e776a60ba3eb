/*
 * Declares a callback type that receives one selected product response model.
 */
using Domain.Concreto.Models.Product;

namespace Domain.Concreto.Clasess
{
    public static  class Delegates
    {
        public delegate void SelectedProductHandler(ProductResponseModel product);
    }
}

/*
 * Four string properties and no behavior; each stays null until it is set.
 */
namespace Domain.Concreto.Models.Product
{
    public class ProductGenericElementResponseModel
    {
        public string Type { get; set; }
        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }
}

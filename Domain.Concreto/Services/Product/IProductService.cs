/*
 * Declares asynchronous queries that return lists of concrete product data: usage types, a
 * project's frequent products, a filtered product list and purchase orders.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Domain.Concreto.Models.Product;

namespace Domain.Concreto.Services.Product
{
    /// <summary>
    /// Productos de un proyecto, usos, mezclas y órdenes de compra.
    /// </summary>
    public interface IProductService
    {
        /// <summary>
        /// Its result holds usage types (TypeUseResponseModel) and takes no filter.
        /// </summary>
        Task<List<TypeUseResponseModel>> GetProductCharacteristicsAsync();

        Task<List<ProductResponseModel>> FindProductsFrequentAsync(string projectId);

        Task<List<ProductsMelviraResponseModel>> FindProductListMelvira(ProductsMelviraRequestModel request);

        Task<List<PurchaseOrderResponseModel>> GetPurchaseOrders(PurchaseOrderRequestModel request);
    }
}

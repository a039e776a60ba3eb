/*
 * Declares the asynchronous product web-service calls of the concrete module: usage
 * characteristics, an account's products for a project, the Melvira product list and purchase
 * orders. Each call returns a task of a list of response objects.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Infraestructure.Concreto.DTO.Product;
using Infraestructure.Concreto.DTO.Response;

namespace Infraestructure.Concreto.Repositories.WS.Product
{
    /// <summary>
    /// Servicios web de productos del módulo de concreto.
    /// </summary>
    public interface IWSProductRepository
    {
        Task<List<TypeUseResponseDTO>> GetProductCharacteristicsAsync();

        Task<List<ProductResponseDTO>> FindProductsOfAccountAsync(string projectId);

        /// <summary>
        /// This is the only call here that takes a user and password, passed alongside the request.
        /// </summary>
        Task<List<ProductsMelviraResponseDTO>> FindAllProductsOfAccountMelvira(ProductsMelviraRequestDTO request, string user, string password);

        Task<List<PurchaseOrderResponseDTO>> GetPurchaseOrders(PurchaseOrderRequestDTO request);
    }
}

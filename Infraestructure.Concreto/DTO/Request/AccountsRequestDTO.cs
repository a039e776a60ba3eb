/*
 * Holds the two string inputs, Codigo_cliente and Nit, for an accounts request.
 */
namespace Infraestructure.Concreto.DTO.Request
{
    public class AccountsRequestDTO
    {
        public string Codigo_cliente { get; set; }
        public string Nit { get; set; }

    }
}

using System.Collections.Generic;
using System.Threading.Tasks;
using Infraestructure.Concreto.DTO;

namespace Infraestructure.Concreto.Repositories.WS
{
    /// <summary>
    /// Servicios web de proyectos del módulo de concreto.
    /// </summary>
    public interface IWsAccountRepository
    {
        Task<IList<AccountDTO>> GetAccountsAsync(string token, string nit);
    }
}

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Infraestructure.Base.DTO.Response;
using Infraestructure.Concreto.DTO;
using Infraestructure.Concreto.DTO.Request;
using Infraestructure.Concreto.DTO.Response;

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

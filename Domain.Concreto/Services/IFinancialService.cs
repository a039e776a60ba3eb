/*
 * Two asynchronous queries, each with its own request model: one returns a single balance result,
 * and the other returns a list of advances.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Domain.Concreto.Models.Financial;

namespace Domain.Concreto.Services
{
    /// <summary>
    /// Estado de cartera: saldo y anticipos.
    /// </summary>
    public interface IFinancialService
    {
        Task<PurseResponseModel> ConsultPurseAsync(PurseRequestModel consultPurseRequestModel);

        Task<List<AdvanceResponseModel>> ConsultAdvanceAsync(AdvanceRequestModel consultAdvanceRequestModel);
    }
}

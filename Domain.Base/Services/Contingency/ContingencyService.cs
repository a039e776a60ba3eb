/*
 * Passes contingency calls straight to the web-service repository: SaveContingencyStatusDetail
 * awaits the repository save, and SetStoreContingency hands it a response header synchronously;
 * repository exceptions reach the caller.
 */
using Infraestructure.Base.Repositories.WS;
using System;
using System.Threading.Tasks;
using Infraestructure.Base.DTO.Response;

namespace Domain.Base.Services.Contingency
{
    public class ContingencyService : IContingencyService
    {
        private IWsContingencyRepository _wsContingencyRepository;
        public ContingencyService(IWsContingencyRepository wsContingencyRepository)
        {
            _wsContingencyRepository = wsContingencyRepository;
        }
        public async Task SaveContingencyStatusDetail()
        {
            await _wsContingencyRepository.SaveContingencyStatusDetail();
        }

        public void SetStoreContingency(ResponseHeaderDTO response)
        {
            _wsContingencyRepository.SetStoreContingency(response);
        }
    }
}

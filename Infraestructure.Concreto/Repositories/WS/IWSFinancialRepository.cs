using System.Collections.Generic;
using System.Threading.Tasks;
using Infraestructure.Concreto.DTO.Financial;

namespace Infraestructure.Concreto.Repositories.WS
{
    /// <summary>
    /// Servicios web de información financiera del módulo de concreto.
    /// </summary>
    public interface IWSFinancialRepository
    {
        Task<PurseResponseDTO> ConsultPurseAsync(PurseRequestDTO consultPurseRequestDTO);

        Task<List<AdvanceResponseDTO>> ConsultAdvanceAsync(AdvanceRequestDTO consultAdvanceRequestDTO);
    }
}

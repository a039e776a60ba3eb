using System.Threading.Tasks;
using Infraestructure.Base.DTO.Request.Alerts;
using Infraestructure.Base.DTO.Response.Alerts;

namespace Infraestructure.Concreto.Repositories.WS
{
    /// <summary>
    /// Servicios web de alertas del módulo de concreto.
    /// </summary>
    public interface IWsAlertsRepository
    {
        Task<GeneralAlertsResponseDTO> GetGeneralAlerts(GeneralAlertsRequestDTO request);
    }
}

using System.Threading.Tasks;
using Common.Base.Enum.Alerts;
using Domain.Base.Response.Alerts;

namespace Domain.Concreto.Services
{
    /// <summary>
    /// Alertas generales que se muestran en las secciones del módulo de concreto.
    /// </summary>
    public interface IAlertsService
    {
        Task<GeneralAlertsResponseModel> GetGeneralAlerts(AlertSectionEnum Section);
    }
}

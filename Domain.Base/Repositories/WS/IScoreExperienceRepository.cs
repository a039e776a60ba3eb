using System.Threading.Tasks;
using Domain.Base.Models.Order;

namespace Infraestructure.Base.Repositories.WS
{
    /// <summary>
    /// Envía la calificación de la experiencia del cliente.
    /// </summary>
    public interface IScoreExperienceRepository
    {
        Task<string> SetPollExperience(ScoreRequestModel request, string baseUrl, string endpoint, string token);
    }
}

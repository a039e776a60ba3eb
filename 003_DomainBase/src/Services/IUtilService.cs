using System.Threading.Tasks;
using Common.Base.Enum.Util;

namespace Domain.Base.Services
{
    /// <summary>
    /// Servicios de utilidades de la aplicación.
    /// </summary>
    public interface IUtilService
    {
        Task<bool> CheckVersionAndValidateContinue(string localVersion, OSEnum OS);
    }
}

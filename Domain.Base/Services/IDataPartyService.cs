using System.Threading.Tasks;
using Domain.Base.Models.Request;

namespace Domain.Base.Services
{
    /// <summary>
    /// Envía los datos de uso del cliente al servicio de analítica.
    /// </summary>
    public interface IDataPartyService
    {
        Task<string> DataPartySendData(DataPartyRequestModel dataPartyModel);
    }
}

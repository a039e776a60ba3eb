using System.Threading.Tasks;
using Infraestructure.Base.DTO.Response;

namespace Infraestructure.Base.Repositories.WS
{
    /// <summary>
    /// Estado de contingencia de la toma de pedidos.
    /// </summary>
    public interface IWsContingencyRepository
    {
        Task SaveContingencyStatusDetail();

        void SetStoreContingency(ResponseHeaderDTO response);
    }
}

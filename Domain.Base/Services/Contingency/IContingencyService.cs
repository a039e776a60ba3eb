using System.Threading.Tasks;

namespace Domain.Base.Services.Contingency
{
    /// <summary>
    /// Estado de contingencia de la toma de pedidos.
    /// </summary>
    public interface IContingencyService
    {
        Task SaveContingencyStatusDetail();
    }
}

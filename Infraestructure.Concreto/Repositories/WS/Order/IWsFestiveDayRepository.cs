using System.Threading.Tasks;
using Infraestructure.Concreto.DTO.Order.Festive;

namespace Infraestructure.Concreto.Repositories.WS.Order
{
    /// <summary>
    /// Servicios web de días festivos y segmentación de fechas y horas de entrega.
    /// </summary>
    public interface IWsFestiveDayRepository
    {
        Task<ResponseSegmentacionDTO> GetFestiveDays(RequestSegmentacionDTO request);

        Task<ResponseSegmentacionDTO> GetSegmentationByDate(RequestSegmentacionDTO request);

        Task<ResponseSegmentacionDTO> GetPostSegmentacion(RequestSegmentacionDTO request);
    }
}

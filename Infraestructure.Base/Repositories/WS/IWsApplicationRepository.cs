using System.Threading.Tasks;
using Base.Infraestructure.DTO.Application;
using Infraestructure.Base.DTO.Response;

namespace Base.Infraestructure.Repositories.WS
{
    /// <summary>
    /// Servicios web de las aplicaciones del portal.
    /// </summary>
    public interface IWsApplicationRepository
    {
        Task<ResponseDTO<VerifyNitResponseDTO>> VerifyNitAsync(VerifyNitRequestDTO request);
    }
}

/*
 * Complaint web services. The parameters set an order of calls: products first, then the
 * categories of one product, then the subjects for a product and category, and finally the new
 * complaint, with the history query standing apart.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Infraestructure.Concreto.DTO.Complaints.Request;
using Infraestructure.Concreto.DTO.Complaints.Response;

namespace Infraestructure.Concreto.Repositories.WS
{
    /// <summary>
    /// Servicios web de reclamos del módulo de concreto.
    /// </summary>
    public interface IWSComplaintsRepository
    {
        Task<List<ComplaintHistoryResponseDTO>> GetComplaintHistory(ComplaintsHistoryRequestDTO request);

        Task<List<string>> GetProducts();

        Task<List<string>> GetComplaintCategory(string product);

        Task<List<ComplaintSubjectResponseDTO>> GetComplaintSubjects(string product, string category);

        Task<ConfirmComplaintResponseDTO> ConfirmNewComplaint(ConfirmComplaintRequestDTO request);
    }
}

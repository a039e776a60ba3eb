/*
 * The lookups are linked by their string parameters: GetComplaintCategories takes a product, and
 * GetComplaintSubjects takes a product and a category. ConfirmNewComplaint files a complaint from
 * a request model, and every call is asynchronous.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Domain.Concreto.Models.Complaints.Request;
using Domain.Concreto.Models.Complaints.Response;

namespace Domain.Concreto.Services
{
    /// <summary>
    /// Quejas y reclamos: historial, productos, categorías, asuntos y radicación.
    /// </summary>
    public interface IComplaintsService
    {
        Task<List<ComplaintHistoryResponseModel>> GetComplaintHistory(ComplaintsHistoryRequestModel historyRequestModel);

        Task<List<string>> GetProducts();

        Task<List<string>> GetComplaintCategories(string product);

        Task<List<ComplaintSubjectResponseModel>> GetComplaintSubjects(string product, string category);

        Task<ConfirmComplaintResponseModel> ConfirmNewComplaint(ConfirmComplaintRequestModel confirmRequestModel);
    }
}

/*
 * Forwards complaint requests to the complaints web service repository. Domain models become
 * request DTOs on the way out, and response DTOs become domain models on the way back, using the
 * AutoMapper instance taken from the mapper dependency. Each method makes one awaited repository
 * call and keeps no state between calls, so the caller decides the order of the flow. Products and
 * categories come back as plain strings and are returned without mapping.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using AutoMapper;
using Domain.Concreto.Models.Complaints.Request;
using Domain.Concreto.Models.Complaints.Response;
using Infraestructure.Concreto.Repositories.WS;
using Infraestructure.Concreto.DTO.Complaints.Request;
using Infraestructure.Concreto.DTO.Complaints.Response;
using Common.Base.Dependencies.Mapper;

namespace Domain.Concreto.Services
{
    /// <summary>
    /// Complaint flow: product, then category, then subject, then confirming the complaint, plus
    /// the complaint history.
    /// </summary>
    public class ComplaintsService : IComplaintsService
    {
        private readonly IWSComplaintsRepository _wsComplaintsRepository;
        private readonly IMapper _mapper;

        public ComplaintsService(
            IWSComplaintsRepository wsComplaintsRepository,
            IMapperDependency mapperDependency)
        {
            _wsComplaintsRepository = wsComplaintsRepository;
            // The mapper is fetched once here and reused by every mapping call in the class.
            _mapper = mapperDependency.GetMapper();
        }

        public async Task<List<ComplaintHistoryResponseModel>> GetComplaintHistory(ComplaintsHistoryRequestModel historyRequestModel)
        {
            // The history request is turned into the DTO type the repository call takes.
            var request = _mapper.Map<ComplaintsHistoryRequestDTO>(historyRequestModel);

            var complaintHistory = await _wsComplaintsRepository.GetComplaintHistory(request);

            // Each history item in the response becomes one response model in the returned list.
            return _mapper.Map<List<ComplaintHistoryResponseModel>>(complaintHistory);
        }

        public async Task<List<string>> GetProducts()
            => await _wsComplaintsRepository.GetProducts();

        /// <summary>
        /// The categories depend on the chosen product, and the subjects need both product and
        /// category.
        /// </summary>
        public async Task<List<string>> GetComplaintCategories(string product)
            => await _wsComplaintsRepository.GetComplaintCategory(product);

        public async Task<List<ComplaintSubjectResponseModel>> GetComplaintSubjects(string product, string category)
        {
            // Product and category are passed through as given, and no check for empty values
            // happens here.
            var complaintSubjectResponseDTO = await _wsComplaintsRepository.GetComplaintSubjects(product, category);

            return _mapper.Map<List<ComplaintSubjectResponseModel>>(complaintSubjectResponseDTO);
        }

        /// <summary>
        /// The response is only mapped here; any status check is left to the caller.
        /// </summary>
        public async Task<ConfirmComplaintResponseModel> ConfirmNewComplaint(ConfirmComplaintRequestModel confirmRequestModel)
        {
            var request = _mapper.Map<ConfirmComplaintRequestDTO>(confirmRequestModel);

            var responseModel = await _wsComplaintsRepository.ConfirmNewComplaint(request);

            return _mapper.Map<ConfirmComplaintResponseModel>(responseModel);
        }
    }
}

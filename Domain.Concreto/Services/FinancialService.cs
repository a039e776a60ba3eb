/*
 * Passes financial queries to the web-service repository, translating between domain models and
 * DTOs in both directions. Each method maps the request model to its DTO, awaits the repository
 * call and maps the reply back. ConsultPurseAsync returns a single result, while
 * ConsultAdvanceAsync returns a list.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using AutoMapper;
using Common.Base.Dependencies.Mapper;
using Domain.Concreto.Models.Financial;
using Infraestructure.Base.DTO.Response;
using Infraestructure.Concreto.DTO.Financial;
using Infraestructure.Concreto.Repositories.WS;

namespace Domain.Concreto.Services
{
    public class FinancialService : IFinancialService
    {
        private readonly IWSFinancialRepository _wsFinancialRepository;
        private readonly IMapper _mapper;

        public bool IsDownloading { get; private set; } = false;

        public FinancialService(
            IWSFinancialRepository wsFinancialRepository,
            IMapperDependency mapperDependency)
        {
            _wsFinancialRepository = wsFinancialRepository;
            _mapper = mapperDependency.GetMapper();
        }

        /// <summary>
        /// No checks or catches are done here, so any exception from mapping or from the repository
        /// reaches the caller unchanged.
        /// </summary>
        public async Task<PurseResponseModel> ConsultPurseAsync(PurseRequestModel consultPurseRequestModel)
        {
            PurseRequestDTO consultPurseRequestDTO = _mapper.Map<PurseRequestDTO>(consultPurseRequestModel);

            PurseResponseDTO purseResponseDTO = await _wsFinancialRepository.ConsultPurseAsync(consultPurseRequestDTO);
            return _mapper.Map<PurseResponseModel>(purseResponseDTO);
        }

        public async Task<List<AdvanceResponseModel>> ConsultAdvanceAsync(AdvanceRequestModel consultAdvanceRequestModel)
        {
            AdvanceRequestDTO consultAdvanceRequestDTO = _mapper.Map<AdvanceRequestDTO>(consultAdvanceRequestModel);

            List<AdvanceResponseDTO> advanceResponseDTOs = await _wsFinancialRepository.ConsultAdvanceAsync(consultAdvanceRequestDTO);
            return _mapper.Map<List<AdvanceResponseModel>>(advanceResponseDTOs);
        }
    }
}

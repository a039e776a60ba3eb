/*
 * Fetches the general alerts for one section of the app. GetGeneralAlerts builds a request from
 * the section's integer value and the NIT stored in user preferences. It sends that request
 * through the alerts repository and maps the DTO response into a domain model.
 */
using System.Threading.Tasks;
using AutoMapper;
using Common.Base.Dependencies.Preferences;
using Common.Base.Enum.Alerts;
using Constants.Base;
using Domain.Base.Response.Alerts;
using Infraestructure.Base.DTO.Request.Alerts;
using Infraestructure.Base.DTO.Response.Alerts;
using Infraestructure.Concreto.Repositories.WS;
using Domain.Concreto.Models;
using Common.Base.Dependencies.Mapper;

namespace Domain.Concreto.Services
{
    public class AlertsService : IAlertsService
    {
        private readonly IWsAlertsRepository _noveltyAlertRepository;
        private readonly IUserPreferencesDependency _userPreferences;
        private readonly IMapper _mapper;

        public AlertsService(
            IWsAlertsRepository noveltyAlertRepository,
            IUserPreferencesDependency userPreferencesDependency,
            IMapperDependency mapperDependency)
        {
            _noveltyAlertRepository = noveltyAlertRepository;
            _userPreferences = userPreferencesDependency;
            _mapper = mapperDependency.GetMapper();
        }

        public async Task<GeneralAlertsResponseModel> GetGeneralAlerts(AlertSectionEnum Section)
        {
            // The NIT is read from preferences on each call, so a NIT changed after construction
            // is used by the next request.
            GeneralAlertsRequestDTO noveltyRequest = new GeneralAlertsRequestDTO
            {
                SectionID = (int)Section,
                Nit = _userPreferences.GetStoredStringValue(GlobalConfig.CURRENT_NIT)
            };
            GeneralAlertsResponseDTO response = await _noveltyAlertRepository.GetGeneralAlerts(noveltyRequest);
            return _mapper.Map<GeneralAlertsResponseModel>(response);
        }
    }
}

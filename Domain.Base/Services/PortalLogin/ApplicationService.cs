/*
 * Supplies application info, roles and terms for the Cemento and Concreto applications, and
 * answers role checks for the current user. Each info method reads local repositories while its
 * freshness entry in IUpdateDatesService is valid. Otherwise it takes the entry from the portal
 * application list, which GetApplicationData fetches once into a static field, re-keys the roles,
 * persists info, roles and terms through SaveApplicationInfo and stamps the freshness date. Role
 * queries are scoped by the NIT stored in user preferences, NIT verification goes to the web
 * repository, and Logout drops the cached portal list.
 */
using Base.Infraestructure.Repositories.WS;
using Common.Base.Dependencies.Mapper;
using Common.Base.Dependencies.Preferences;
using Newtonsoft.Json;
using Base.Infraestructure.Entities;
using Infraestructure.Base.Entities;
using Common.Base.Exceptions;
using Base.Infraestructure.DTO.Application;
using AutoMapper;
using System.Threading.Tasks;
using System;
using System.Linq;
using Domain.Base.Models.PortalLogin;
using Common.Base.Enum;
using System.Collections.Generic;
using Constants.Base;
using Infraestructure.Base.Repositories.Data;
using Base.Infraestructure.Repositories.Data;

namespace Domain.Base.Services.PortalLogin
{
    public class ApplicationService : IApplicationService
    {
        #region Event

        public event ValidationHandler OnValidation;

        #endregion

        #region Attributes

        /// <summary>
        /// These are the local keys under which Cemento and Concreto info, terms and roles are
        /// stored and queried. The portal lookups below use different identifiers, and their
        /// results are re-keyed to these.
        /// </summary>
        private const string CementApplicationId = "CA31FB0D-EB1A-4D69-B94D-C5971735F656";
        private const string ConcretoApplicationId = "85777315-719A-4D46-B69F-D36385E39533";

        private readonly IUserPortalLoginService _userPortalLogin;
        private readonly IWsApplicationRepository _wsApplicationRepository;
        private readonly IMapper _mapper;
        private readonly IUserPreferencesDependency _userPreferences;

        private readonly ITermsRepository _termsRepository;
        private readonly IRoleRepository _roleRepository;
        private readonly IUpdateDatesService _updateDatesService;
        private readonly IApplicationInfoRepository _applicationInfoRepo;

        /// <summary>
        /// Static, so the portal list fetched once is shared by every instance of the service until
        /// Logout sets it back to null.
        /// </summary>
        private static List<ApplicationInfoModel> _applicationList;

        #endregion

        #region Constructor

        public ApplicationService
        (
            IWsApplicationRepository wsApplicationRepository,
            IMapperDependency mapperDependency,
            IUserPreferencesDependency userPreferences,
            IUserPortalLoginService userPortalLogin,
            ITermsRepository termsRepository,
            IRoleRepository roleRepository,
            IApplicationInfoRepository applicationInfoRepo,
            IUpdateDatesService updateDatesService
        )
        {
            _userPortalLogin = userPortalLogin;
            _wsApplicationRepository = wsApplicationRepository;
            _mapper = mapperDependency.GetMapper();
            _userPreferences = userPreferences;
            _termsRepository = termsRepository;
            _roleRepository = roleRepository;
            _updateDatesService = updateDatesService;
            _applicationInfoRepo = applicationInfoRepo;
        }

        #endregion

        #region Service Methods

        /// <summary>
        /// Returns stored Cemento info while its freshness entry is valid; otherwise reloads it
        /// from the portal list, saves it and returns the reloaded model.
        /// </summary>
        public async Task<ApplicationInfoModel> GetApplicationCementoInfoAsync()
        {
            var responseModel = new ApplicationInfoModel();

            if (_updateDatesService.ValidateUpdateDate(UpdateDatesEnum.ApplicationInfoCemento))
            {
                var e = _applicationInfoRepo.GetByPrimaryKey(CementApplicationId);
                responseModel.TermsAndConditions = e.TermsAndConditions;
                responseModel.ApplicationIdentifier = CementApplicationId;
                responseModel.RoleList = _mapper.Map<List<RoleModel>>(_roleRepository.GetRolesForAplication(CementApplicationId));
                // An empty stored role list forces a refresh. The freshness date is set to
                // DateTime.MinValue, which plus the configured span lies before now, so the
                // recursive call takes the portal path and saves fresh data, and only its RoleList
                // is kept here.
                if (responseModel.RoleList == null || responseModel.RoleList.Count == 0)
                {
                    _updateDatesService.InsertOrUpdate(new UpdateDateModel() { Date = DateTime.MinValue, UpdateDate = (int)UpdateDatesEnum.ApplicationInfoCemento });
                    var model = await GetApplicationCementoInfoAsync();
                    responseModel.RoleList = model.RoleList;
                }
                return responseModel;
            }

            // this is hardcoded so we can avoid update the current versions WP version and android version
            var cementApplication = await GetApplicationData("4eb92ee8-cefa-458b-8609-e73f36fd7ef4")
                                    ?? throw new WSErrorException();

            // Roles arrive under the portal's identifier. Rewriting ApplicationId before saving
            // lets GetRolesForAplication(CementApplicationId) find them on the stored path.
            cementApplication.RoleList.ForEach(role => role.ApplicationId = CementApplicationId);

            responseModel = cementApplication;
            responseModel.ApplicationIdentifier = CementApplicationId;
            // Saving happens before the date is stamped, so if saving throws, the entry stays
            // stale and the next call retries the portal.
            SaveApplicationInfo(responseModel);

            // Stored as UtcNow because ValidateUpdateDate compares against UtcNow.
            _updateDatesService.InsertOrUpdate(new UpdateDateModel() { Date = DateTime.UtcNow, UpdateDate = (int)UpdateDatesEnum.ApplicationInfoCemento });
            return responseModel;
        }


        /// <summary>
        /// Same flow as the Cemento method, keyed by ConcretoApplicationId and its own freshness
        /// entry; the stored path here also copies Name from the info entity.
        /// </summary>
        public async Task<ApplicationInfoModel> GetApplicationConcretoInfoAsync()
        {
            var responseModel = new ApplicationInfoModel();

            if (_updateDatesService.ValidateUpdateDate(UpdateDatesEnum.ApplicationInfoConcreto))
            {
                var e = _applicationInfoRepo.GetByPrimaryKey(ConcretoApplicationId);
                responseModel.TermsAndConditions = e.TermsAndConditions;
                responseModel.ApplicationIdentifier = ConcretoApplicationId;
                responseModel.Name = e.Name;
                responseModel.RoleList = _mapper.Map<List<RoleModel>>(_roleRepository.GetRolesForAplication(ConcretoApplicationId));

                if (responseModel.RoleList == null || responseModel.RoleList.Count == 0)
                {
                    _updateDatesService.InsertOrUpdate(new UpdateDateModel() { Date = DateTime.MinValue, UpdateDate = (int)UpdateDatesEnum.ApplicationInfoConcreto });
                    var model = await GetApplicationConcretoInfoAsync();
                    responseModel.RoleList = model.RoleList;
                }
                return responseModel;
            }

            // this is hardcoded so we can avoid update the current versions WP version and android version
            var concretoApplication = await GetApplicationData("130307a9-2afe-4c27-98d7-dcacc5609cc3")
                                      ?? throw new WSErrorException();
            concretoApplication.RoleList.ForEach(role => role.ApplicationId = ConcretoApplicationId);

            responseModel = concretoApplication;
            responseModel.ApplicationIdentifier = ConcretoApplicationId;
            SaveApplicationInfo(responseModel);

            _updateDatesService.InsertOrUpdate(new UpdateDateModel() { Date = DateTime.UtcNow, UpdateDate = (int)UpdateDatesEnum.ApplicationInfoConcreto });
            return responseModel;
        }

        /// <summary>
        /// Fetches the portal list only while the static field is null, then copies the matching
        /// entry through a JSON round trip so that later edits to its RoleList leave the cached
        /// list untouched. If nothing matches or the list is null, Find yields null, which
        /// serializes to "null" and deserializes back to null, and the caller throws
        /// WSErrorException.
        /// </summary>
        private async Task<ApplicationInfoModel> GetApplicationData(string applicationIdentifier)
        {
            if (_applicationList == null)
            {
                _applicationList = await _userPortalLogin.GetApplications();
            }
            var appJson = JsonConvert.SerializeObject(_applicationList?.Find(app => app.ApplicationIdentifier == applicationIdentifier));
            return JsonConvert.DeserializeObject<ApplicationInfoModel>(appJson);
        }

        private void SaveApplicationInfo(ApplicationInfoModel application)
        {

            // Only these five fields are copied into the model that gets persisted.
            var applicationInfoModel = new ApplicationInfoModel
            {
                Name = application.Name,
                ApplicationIdentifier = application.ApplicationIdentifier,
                TermsAndConditions = application.TermsAndConditions,
                RoleList = application.RoleList,
                URL = application.URL
            };

            // Info, roles and terms are upserted separately; the terms row pairs the application
            // identifier with the TermsAndConditions text.
            var applicationInfoEntity = _mapper.Map<ApplicationInfoEntity>(applicationInfoModel);
            _applicationInfoRepo.UpsertApplicationInfo(applicationInfoEntity);

            var roleEntities = _mapper.Map<List<RoleEntity>>(applicationInfoModel.RoleList);
            _roleRepository.UpsertListFromAppInfo(roleEntities);

            var termsEntity = new TermsEntity
            {
                ApplicationId = applicationInfoModel.ApplicationIdentifier,
                Description = applicationInfoModel.TermsAndConditions,
            };

            _termsRepository.UpsertTerms(termsEntity);
        }

        /// <summary>
        /// On header code 200 the Data part is mapped to VerifyNitModel. Any other code is raised
        /// as WsControlledErrorException carrying the service's header message.
        /// </summary>
        public async Task<VerifyNitModel> VerifyNitAsync(string nit)
        {
            VerifyNitModel result = null;
            var verifyNitPayload = new VerifyNitRequestDTO { Nit = nit };

            var response = await _wsApplicationRepository.VerifyNitAsync(verifyNitPayload);

            if (response.Header.Code == 200)
                result = _mapper.Map<VerifyNitModel>(response.Data);
            else
                throw new WsControlledErrorException(response.Header.Message);

            return result;
        }

        /// <summary>
        /// This and the next two lookups filter by the NIT stored under GlobalConfig.CURRENT_NIT,
        /// so that preference must be set before they are called.
        /// </summary>
        public RoleModel GetEnableRoleByAndApplicationId(string applicationId)
        {
            var userNit = _userPreferences.GetStoredStringValue(GlobalConfig.CURRENT_NIT);
            var roleEntity = _roleRepository.GetEnableByApplicationIdAndNit(applicationId, userNit);
            return _mapper.Map<RoleModel>(roleEntity);
        }

        public RoleModel GetEnableRoleBySectionIdAndApplicationId(int sectionId, string applicationId)
        {
            var userNit = _userPreferences.GetStoredStringValue(GlobalConfig.CURRENT_NIT);
            var roleEntity = _roleRepository.GetEnableBySectionIdAndApplicationIdAndNit(sectionId, applicationId, userNit);
            return _mapper.Map<RoleModel>(roleEntity);
        }

        /// <summary>
        /// Unlike the method above, this calls the repository query without the Enable variant.
        /// </summary>
        public RoleModel GetRoleBySectionIdAndApplicationIdAndNit(int sectionId, string applicationId)
        {
            var userNit = _userPreferences.GetStoredStringValue(GlobalConfig.CURRENT_NIT);
            var roleEntity = _roleRepository.GetBySectionIdAndApplicationIdAndNit(sectionId, applicationId, userNit);
            return _mapper.Map<RoleModel>(roleEntity);
        }

        /// <summary>
        /// Loads every role and filters in memory. ApplicationId and Nit are compared
        /// case-insensitively by upper-casing both sides, so "ab" matches "AB". A null
        /// ApplicationId, Nit or stored NIT raises NullReferenceException.
        /// </summary>
        public bool IsRoleEnabledBySectionIdAndApplicationId(int sectionId, string applicationId)
        {
         var currentNit = _userPreferences.GetStoredStringValue(GlobalConfig.CURRENT_NIT);
         return _roleRepository.GetAll().Any(x => x.Enable
                                                && (x.ApplicationId.ToUpperInvariant().Equals(applicationId.ToUpperInvariant(),
                                                                                              StringComparison.InvariantCulture))
                                                && (x.Nit.ToUpperInvariant().Equals(currentNit.ToUpperInvariant(),
                                                                                              StringComparison.InvariantCulture))
                                                && x.SectionId == sectionId);
        }

        /// <summary>
        /// Returns the Cemento terms from the terms repository whichever application is current.
        /// </summary>
        public string GetTermsAndCoditions()
        {
            return _termsRepository.GetTermsCemento();
        }

        /// <summary>
        /// Clearing the static list makes the next GetApplicationData call fetch from the portal
        /// again; stored info and freshness entries are left as they are.
        /// </summary>
        public void Logout()
        {
            _applicationList = null;
        }
        #endregion
    }
}

/*
 * Keeps the mobile session for the signed-in user: a login token in preferences, the user, profile
 * and roles cached in local repositories, and a company-role catalogue held in memory. GetUserInfo
 * stores the token and calls GetUserInfoAsync, which serves the cached user while the USER_EXISTS
 * update date is valid and otherwise fetches from the web service and rewrites the caches and
 * preference keys. GetNitsRolesAllApps needs GetApplications to fill the application list first,
 * and both keep their results in fields for the instance's life. LogOut clears the repositories,
 * then the preferences.
 */
using AutoMapper;
using Base.Infraestructure.DTO.Application;
using Base.Infraestructure.Entities;
using Base.Infraestructure.Repositories.Data;
using Common.Base.Dependencies.Mapper;
using Common.Base.Dependencies.Preferences;
using Common.Base.Enum;
using Common.Base.Exceptions;
using Constants.Base;
using Domain.Base.Models;
using Domain.Base.Models.PortalLogin;
using Domain.Base.Models.User;
using Infraestructure.Base.DTO.Application;
using Infraestructure.Base.DTO.Response;
using Infraestructure.Base.DTO.User;
using Infraestructure.Base.Entities;
using Infraestructure.Base.Repositories.Data;
using Infraestructure.Base.Repositories.WS;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Domain.Base.Services.PortalLogin
{
    public class UserPortalLoginService : IUserPortalLoginService
    {
        private readonly IWSUserRepository _wsUserRepository;
        private readonly IMapper _mapper;

        private readonly IUserPreferencesDependency _userPreferences;
        private readonly IUserRepository _userRepository;
        private readonly ITokenRepository _tokenRepository;
        private readonly IRoleRepository _roleRepository;
        private readonly IUserProfileRepository _userProfileRepository;
        private readonly IUpdateDatesService _updateDatesService;

        public event RedirectHandler OnGoToTordeRa;
        public event RedirectHandler OnGoToRequestRole;
        public event RedirectHandler OnRecommentRequestRole;
        public event RedirectHandler OnGoToRegisterLogin;
        public event RedirectHandler OnGoToNewLogin;
        public event RedirectHandler OnGoToCemento;
        public event RedirectHandler OnGoToRegister;
        public event ValidationHandler OnValidation;
        public event RedirectAndMessageHandler OnGoToLogin;
        public event RedirectAndMessageHandler OnGoToPopUp;

        public delegate void GoToMainForLogOut();
        public event EventHandler GotoMain;

        public UserPortalLoginService(IWSUserRepository wsUserRepository, IMapperDependency mapperDependency,
                                    IUserRepository userRepository, IUserPreferencesDependency userPreferences,
                                    ITokenRepository tokenRepository,IRoleRepository roleRepository, IUserProfileRepository userProfileRepository, IUpdateDatesService updateDatesService)
        {
            _wsUserRepository = wsUserRepository;
            // The mapper is taken once here and reused by every mapping call in the class.
            _mapper = mapperDependency.GetMapper();
            _userPreferences = userPreferences;
            _tokenRepository = tokenRepository;

            _userRepository = userRepository;
            _roleRepository = roleRepository;
            _userProfileRepository = userProfileRepository;
            _updateDatesService = updateDatesService;
        }

        /// <summary>
        /// Deleting the update dates as well means the next GetUserInfoAsync finds no valid
        /// USER_EXISTS date and fetches from the service; the in-memory application and
        /// company-role lists are not cleared.
        /// </summary>
        public void LogOut()
        {
            _userRepository.DeleteAll();
            _roleRepository.DeleteAll();
            _userProfileRepository.DeleteAll();

            _updateDatesService.DeleteAll();

            DeleteSessionStorage();
        }

        /// <summary>
        /// Without a stored login token it returns false and makes no service call.
        /// </summary>
        public async Task<bool> VerifyTokenUserMobile()
        {
            bool r = false;
            string TOKEN = _tokenRepository.GetTokenLogin();
            if (!string.IsNullOrEmpty(TOKEN))
            {
                r = await _wsUserRepository.VerifyTokenUserMobile(TOKEN);
            }
            return r;
        }

        /// <summary>
        /// While the USER_EXISTS date is valid it rebuilds user and profile from the repositories
        /// without any token; otherwise it returns null on a missing token, or fetches, caches and
        /// returns the user.
        /// </summary>
        public async Task<UserModel> GetUserInfoAsync()
        {          
            bool isUserCacheValid = _updateDatesService.ValidateUpdateDate(UpdateDatesEnum.USER_EXISTS);

            if (isUserCacheValid)
            {
                UserModel userSaved = _mapper.Map<UserModel>(_userRepository.GetCurrentUser());

                userSaved.UserProfile = _mapper.Map<UserProfileModel>(_userProfileRepository.GetCurrentUserProfile());
                return userSaved; 
            }

            string TOKEN = _tokenRepository.GetTokenLogin();

            if (string.IsNullOrEmpty(TOKEN))
            {
                return null;
            }

            var userInfo = await _wsUserRepository.GetUserInfoAsync(TOKEN);

            UserModel user = _mapper.Map<UserModel>(userInfo);
            // CURRENT_NIT is written only when empty, so a value already stored survives
            // refreshes; DeleteSessionStorage blanks it so the next fetch stores the server's
            // value.
            if (string.IsNullOrEmpty(_userPreferences.GetStoredStringValue(GlobalConfig.CURRENT_NIT)))
            {
                _userPreferences.StoreStringValue(GlobalConfig.CURRENT_NIT, user.Nit);
            }

            //Guarda la fecha de consulta de usuario valido
            _updateDatesService.InsertOrUpdate(new Models.PortalLogin.UpdateDateModel() { Date = DateTime.UtcNow, UpdateDate = (int)UpdateDatesEnum.USER_EXISTS });

            UserEntity userEntity = _mapper.Map<UserEntity>(user);

            _userRepository.UpsertUser(userEntity);

            UserProfileEntity userProfileEntity = _mapper.Map<UserProfileEntity>(user.UserProfile);

            _userProfileRepository.UpsertUserProfile(userProfileEntity);

            // Same fill-only-when-empty rule; GetCurrentUserProfile reads the company name back
            // from this preference.
            if (string.IsNullOrEmpty(_userPreferences.GetStoredStringValue(GlobalConfig.CURRENT_COMPANYNAME)))
            {
                _userPreferences.StoreStringValue(GlobalConfig.CURRENT_COMPANYNAME, userProfileEntity.CompanyName);
            }

            // The user id is overwritten on every fetch, unlike the NIT and company name.
            _userPreferences.StoreStringValue(GlobalConfig.USER, userEntity.UserId);


            // RolesList is appended to in place, so it also holds the multi-NIT roles afterwards;
            // a list the server sends as null counts as empty.
            var rolesList = userInfo.RolesList ?? new();
            rolesList.AddRange(userInfo.RolesListMultiNit ?? new());



            if (rolesList != null && rolesList.Count > 0)
            {
                // Roles without a SectionId are dropped, so they are neither stored nor listed in
                // the ROLES preference.
                rolesList = rolesList.Where(r => r.SectionId != null).ToList();
            }

            List<RoleEntity> listRoles = _mapper.Map<List<RoleEntity>>(rolesList);


            // Every stored role is first written back with Enable false and only then are the
            // fetched roles upserted, so the disabling pass never runs after the fresh data.
            List<RoleEntity> tbListRoles = _roleRepository.GetAll();
            
            foreach (var role in tbListRoles)
            {
                role.Enable = false;
            }
            
            _roleRepository.UpsertList(tbListRoles);
            
            _roleRepository.UpsertList(listRoles);

            List<string> sections = new List<string>();

            // Example: fetched section ids 3, 3 and 7 become the JSON array ["3","7"] after
            // Distinct, stored under ROLES.
            foreach (var rol in listRoles)
            {
                sections.Add(rol.SectionId.ToString());
            }

            var settings = new JsonSerializerSettings()
            {
                DateFormatHandling = DateFormatHandling.MicrosoftDateFormat
            };

            var jsonRoleModel = JsonConvert.SerializeObject(sections.Distinct().ToList(), settings);

            _userPreferences.StoreStringValue(GlobalConfig.ROLES, jsonRoleModel);

            return user;
        }

        /// <summary>
        /// Returns every stored role, disabled ones included, copying fields by hand rather than
        /// through the mapper; Enable carries the state left by GetUserInfoAsync.
        /// </summary>
        public List<RoleModel> GetAllRoles()
        {
            var tableList = _roleRepository.GetAll();

            var roles = new List<RoleModel>();
            foreach (var i in tableList)
            {
                roles.Add(new RoleModel
                {
                    ApplicationId = i.ApplicationId,
                    CompanyName = i.CompanyName,
                    Enable = i.Enable,
                    General = i.General,
                    Name = i.Name,
                    Nit = i.Nit,
                    Order = i.Order,
                    RoleId = i.RoleId,
                    SectionId = i.SectionId
                });
            }

            return roles;
        }

        /// <summary>
        /// Reads only the local cache; a non-empty CURRENT_NIT preference replaces the cached Nit.
        /// </summary>
        public UserModel GetUser()
        {
            UserModel user = _mapper.Map<UserModel>(_userRepository.GetCurrentUser());
            if (user != null)
            {
                var nit = _userPreferences.GetStoredStringValue(GlobalConfig.CURRENT_NIT);
                if (!string.IsNullOrEmpty(nit))
                {
                   user.Nit = nit;
                }
            }
            return user;
        }

        /// <summary>
        /// Builds the profile from the cached entity except CompanyName, taken from the
        /// CURRENT_COMPANYNAME preference; returns null when no profile is stored.
        /// </summary>
        public UserProfileModel GetCurrentUserProfile()
        {
            UserProfileEntity userProfileUser = _userProfileRepository.GetCurrentUserProfile();
            if (userProfileUser != null)
            {
                var userProfile = new UserProfileModel();

                userProfile.BusinessType = userProfileUser.BusinessType;
                userProfile.CompanyName = _userPreferences.GetStoredStringValue(GlobalConfig.CURRENT_COMPANYNAME);
                userProfile.HasCemento = userProfileUser.HasCemento;
                userProfile.HasConcreto = userProfileUser.HasConcreto;
                userProfile.HasFacturacion = userProfileUser.HasFacturacion;
                userProfile.HasLogLoginCementoApp = userProfileUser.HasLogLoginCementoApp;
                userProfile.HasLogLoginConcretoApp = userProfileUser.HasLogLoginConcretoApp;
                userProfile.HasOldAppSac = userProfileUser.HasOldAppSac;
                userProfile.NameOfUser = userProfileUser.NameOfUser;
                userProfile.ValidateState = userProfileUser.ValidateState;
                
                return userProfile;
            }

            return null;
        }

        /// <summary>
        /// Counts null results in GetUserInfo on this instance; a success leaves it unchanged and
        /// only the fourth failure resets it.
        /// </summary>
        int errorCount;
        /// <summary>
        /// Application catalogue from the service, filled once by GetApplications.
        /// </summary>
        List<ApplicationInfoDTO> _applicationsList;
        /// <summary>
        /// Company roles merged with the catalogue; null means not fetched yet, which
        /// ClearConsultedRoles restores to force a new fetch.
        /// </summary>
        List<CompanyRolesApplicationDTO> _companyRoles;

        /// <summary>
        /// Fetches and merges company roles once; later calls only map the cached list until
        /// ClearConsultedRoles.
        /// </summary>
        public async Task<List<CompanyRolesApplicationModel>> GetNitsRolesAllApps()
        {
            string token = _tokenRepository.GetTokenLogin();
            // Must run first because the merge below looks up each application in
            // _applicationsList.
            await GetApplications();
            if (_companyRoles == null)
            {


                ResponseDTO<List<CompanyRolesApplicationDTO>> result = await _wsUserRepository.GetNitsRolesAllApps(token);
                // Only a 200 header with non-empty data is accepted; anything else throws
                // WSErrorException with the server message or a default text and leaves
                // _companyRoles null.
                if (result.Header.Code == 200 && result.Data != null && result.Data.Any())
                {
                    _companyRoles = result.Data;
                }
                else
                {
                    throw new WSErrorException(string.IsNullOrEmpty(result.Message) ? "En este momento presentamos una intermitencia en el servicio. Intenta nuevamente" : result.Message);
                }

                foreach (var app in _companyRoles)
                {
                    foreach (var company in app.ListCompanyRolesContract)
                    {
                        // Matches by the ApplicationId of each entry's first role, so an entry
                        // with an empty RoleList throws, as does SingleOrDefault when two entries
                        // share that id.
                        ApplicationInfoDTO appInfo = _applicationsList.SingleOrDefault(x => x.RoleList[0].ApplicationId == app.ApplicationId);
                        if (appInfo != null)
                        {
                            // The entry is deep-copied through JSON per company because the
                            // predicate below writes Nit onto each role; added roles must not be
                            // cached instances or shared between companies.
                            var appJson = JsonConvert.SerializeObject(appInfo, Newtonsoft.Json.Formatting.Indented);
                            var AppCopy = await Task.Run(() => JsonConvert.DeserializeObject<ApplicationInfoDTO>(appJson));

                            // Stamps the company's Nit on every role of the copy and keeps those
                            // whose RoleId the company lacks: company roles 1 and 3 against
                            // catalogue roles 1, 2 and 3 add role 2.
                            var missingRoles = AppCopy.RoleList.FindAll(x =>
                            {
                                x.Nit = company.Nit;
                                return company.Roles.FindAll(z => z.RoleId == x.RoleId).Count == 0;

                            });

                            company.Roles.AddRange(missingRoles);
                        }
                        // Sorting by Order runs for every company, matched or not.
                        company.Roles = company.Roles.OrderBy(x => x.Order).ToList();
                        
                    }
                }
            }


            return _mapper.Map<List<CompanyRolesApplicationModel>>(_companyRoles);
        }


        /// <summary>
        /// Only the company roles are reset; the application catalogue stays cached.
        /// </summary>
        public void ClearConsultedRoles()
        {
            _companyRoles = null;
        }

        private void SetMissingNits(CompanyRolesContractApplications application, CompanyRolesContract company, List<ApplicationInfoModel> applications)
        {
            var app = applications.Where(x => x.RoleList[0].ApplicationId == application.ApplicationId).SingleOrDefault();
            if (app != null)
            {
                var missingRoles = app.RoleList.FindAll(x =>
                {
                    x.Nit = company.Nit;
                    return company.Roles.FindAll(z => z.RoleId == x.RoleId).Count == 0;

                });

                company.Roles.AddRange(missingRoles);
            }
        }

        /// <summary>
        /// Returns the cached catalogue when present; otherwise fetches with the stored token and
        /// throws WSErrorException on a null result, leaving the cache empty so the next call
        /// retries.
        /// </summary>
        public async Task<List<ApplicationInfoModel>> GetApplications()
        {
            if (_applicationsList != null)
                return _mapper.Map<List<ApplicationInfoModel>>(_applicationsList);


            string token = _tokenRepository.GetTokenLogin();

            List<ApplicationInfoDTO> result = await _wsUserRepository.GetApplications(token);
            if (result != null)
            {
                _applicationsList = result;
            }
            else
            {
                throw new WSErrorException();
            }



            return _mapper.Map<List<ApplicationInfoModel>>(_applicationsList);
        }


        /// <summary>
        /// Flattens the selection into one DTO per role across all applications and sends them in
        /// one call; a non-200 header throws with the header message or a default text.
        /// </summary>
        public async Task RequestNitAccesWithUserNameAllApps(string nitRequested, List<RequestNitAccesWithUserNameModel> data)
        {
            var rolesRequest = new List<RequestRoleForAppUserDTO>();
            foreach (var app in data)
            {
                foreach (var r in app.RolesList)
                {
                    rolesRequest.Add(new RequestRoleForAppUserDTO() 
                    {
                        ApplicationId = app.ApplicationIdentifier,
                        CreationDate = DateTime.UtcNow,
                        Description = null,
                        General = r.General,
                        ModificationDate = DateTime.UtcNow,
                        Name = r.Name,
                        RoleApplicationId = r.RoleId,
                        SiteTitle = r.ApplicationName,
                    });
                }
            }
            var result = await _wsUserRepository.RequestNitAccesWithUserNameAllApps(nitRequested, rolesRequest);

            if (result.Header.Code != 200)
                throw new WSErrorException(result.Header?.Message ?? "En este momento presentamos una intermitencia en el servicio. Intenta nuevamente");
        }

        /// <summary>
        /// A user without profile throws UserLoginControlledException carrying the user as JSON. A
        /// null result clears the session and throws WsControlledErrorException while errorCount
        /// goes 0 to 3; at 3 it throws a plain Exception and resets to 0.
        /// </summary>
        public async Task<UserModel> GetUserInfo(string userContext)
        {
            // The same token goes under three keys before the lookup, though a still-valid cached
            // user is returned without using it.
            SetTokens(userContext);

            var result = await GetUserInfoAsync();


            if (result != null)
            {
                if (result.UserProfile == null)
                    throw new UserLoginControlledException(JsonConvert.SerializeObject(result));
                else
                    return result;
            }
            else
            {
                DeleteSessionStorage();
                if (errorCount < 3)
                {
                    errorCount++;
                    throw new WsControlledErrorException("Error al obtener la información del usuario");
                }
                else
                {
                    errorCount = 0;
                    throw new Exception("Error al obtener la información del usuario");
                }
            }
        }

        private void SetTokens(string token)
        {
            _userPreferences.StoreStringValue(GlobalConfig.TOKEN, token);
            _userPreferences.StoreStringValue(GlobalConfig.TOKEN_CONCRETO, token);
            _userPreferences.StoreStringValue(GlobalConfig.TOKEN_LOGIN, token);
        }

        /// <summary>
        /// Blanks the token, NIT, company, user and roles preferences but leaves the repositories
        /// untouched; LogOut adds those deletes.
        /// </summary>
        private void DeleteSessionStorage()
        {
            _userPreferences.StoreStringValue(GlobalConfig.TOKEN, String.Empty);
            _userPreferences.StoreStringValue(GlobalConfig.TOKEN_LOGIN, String.Empty);
            _userPreferences.StoreStringValue(GlobalConfig.TOKEN_CONCRETO, String.Empty);
            _userPreferences.StoreStringValue(GlobalConfig.CURRENT_NIT, String.Empty);
            _userPreferences.StoreStringValue(GlobalConfig.CURRENT_COMPANYNAME, String.Empty);
            _userPreferences.StoreStringValue(GlobalConfig.USER, String.Empty);
            _userPreferences.StoreStringValue(GlobalConfig.ROLES, String.Empty);
        }
    }
}

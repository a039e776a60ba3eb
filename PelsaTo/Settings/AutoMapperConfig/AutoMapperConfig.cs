/*
 * Registers every object-to-object map the app uses with AutoMapper's static Mapper, in one call
 * to CreateMapper that must run before any mapping is requested. The maps fall into four layers:
 * DTO and entity, entity and model, DTO and model, and model and view model. For each layer the
 * nested profile of this class is added first, then the matching profiles from the LibraryBase
 * Cement and Concret libraries. Most maps call ReverseMap, so one line serves both directions. The
 * model-to-view-model maps are what PermissionsForApplicationPageViewModel uses to turn company
 * role contracts into NitViewModel rows and back.
 */
using AutoMapper;
using Base.Infraestructure.DTO.Application;
using Base.Infraestructure.DTO.Request.Order;
using Base.Infraestructure.DTO.Request.Utils;
using Base.Infraestructure.DTO.User;
using Base.Infraestructure.Entities;
using Domain.Base.Models;
using Domain.Base.Models.Order;
using Domain.Base.Models.PortalLogin;
using Domain.Base.Models.Request;
using Domain.Base.Models.Response;
using Domain.Base.Models.User;
using Domain.Base.Models.Utils;
using Infraestructure.Base.DTO.Response;
using Infraestructure.Base.Entities;
using Infraestructure.Base.DTO.Response.ApplicationInfo;
using LibraryBase.Cement.Settings.AutomapperConfig;
using LibraryBase.Concret.Settings.AutomapperConfig;
using ApplicationInfoDTO = Base.Infraestructure.DTO.Application.ApplicationInfoDTO;
using RequestNitAccesWithUserNameDTO = Base.Infraestructure.DTO.User.RequestNitAccesWithUserNameDTO;
using RoleDTO = Infraestructure.Base.DTO.Response.ApplicationInfo.RoleDTO;
using UserInfoResponseDTO = Base.Infraestructure.DTO.Response.UserInfoResponseDTO;
using CompanyRolesApplicationDTO = Infraestructure.Base.DTO.Application.CompanyRolesApplicationDTO;
using CompanyRolesDTO = Infraestructure.Base.DTO.Application.CompanyRolesDTO;
using PelsaTo.ViewModels.Pages.TordeRa.Permissions;
using Infraestructure.Base.DTO.DataParty;

namespace PelsaTo.Settings.AutoMapperConfig
{
    public class AutoMapperConfig
    {
        /// <summary>
        /// Builds the whole static configuration inside one callback; a type pair not registered in
        /// one of the twelve profiles added here has no map.
        /// </summary>
        public static void CreateMapper()
        {
            Mapper.Initialize(cfg =>
            {
                // LINQ extension methods are not mapped as source members: AutoMapper 8 cannot close
                // the generic ones of newer runtimes and stops while building the maps.
                ((System.Collections.IList)typeof(Profile).GetField("_sourceExtensionMethods", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(cfg)).Clear();
                // Each layer adds three profiles: the nested one of this class as an instance,
                // then the Cement and Concret library profiles by type.
                cfg.AddProfile(new DtoEntityProfile());
                cfg.AddProfile<LibraryBase.Cement.Settings.AutomapperConfig.DtoEntityProfile>();
                cfg.AddProfile<LibraryBase.Concret.Settings.AutomapperConfig.DtoEntityProfile>();

                cfg.AddProfile(new EntityModelProfile());
                cfg.AddProfile<LibraryBase.Cement.Settings.AutomapperConfig.EntityModelProfile>();
                cfg.AddProfile<LibraryBase.Concret.Settings.AutomapperConfig.EntityModelProfile>();

                cfg.AddProfile(new DtoModelProfile());
                cfg.AddProfile<LibraryBase.Cement.Settings.AutomapperConfig.DtoModelProfile>();
                cfg.AddProfile<LibraryBase.Concret.Settings.AutomapperConfig.DtoModelProfile>();

                cfg.AddProfile(new ModelViewModelProfile());
                cfg.AddProfile<LibraryBase.Cement.Settings.AutomapperConfig.ModelViewModelProfile>();
                cfg.AddProfile<LibraryBase.Concret.Settings.AutomapperConfig.ModelViewModelProfile>();
            });
        }

        /// <summary>
        /// Pairs DTOs with entities; UpdateDateModel, although a model, is also paired with its
        /// entity here.
        /// </summary>
        private class DtoEntityProfile : Profile
        {
            public DtoEntityProfile()
            {
                //Application
                CreateMap<RoleDTO, RoleEntity>().ReverseMap();
                CreateMap<RoleApplicationDTO, RoleEntity>().ReverseMap();
                //PortalLogin
                CreateMap<UpdateDateModel, UpdateDateEntity>().ReverseMap();
                // CityDTO maps to CityEntity in one direction only; with no ReverseMap, an entity
                // cannot be mapped back to the DTO through this profile.
                CreateMap<CityDTO, CityEntity>();
            }
        }

        /// <summary>
        /// Pairs stored entities with domain models in both directions, for users, user profiles,
        /// cities, roles and application info.
        /// </summary>
        private class EntityModelProfile : Profile
        {
            public EntityModelProfile()
            {
                CreateMap<UserEntity, UserInfoResponseModel>().ReverseMap();
                CreateMap<UserEntity, UserModel>().ReverseMap();
                CreateMap<UserProfileEntity, UserProfileModel>().ReverseMap();
                //PortalLogin
                CreateMap<CityEntity, CityModel>().ReverseMap();
                CreateMap<RoleEntity, RoleModel>().ReverseMap();
                CreateMap<ApplicationInfoEntity, ApplicationInfoModel>().ReverseMap();
            }
        }

        private class ModelViewModelProfile : Profile
        {
            public ModelViewModelProfile()
            {
                // MapFrom(acc => acc) assigns the whole CompanyRolesApplicationModel to the view
                // model's Application property instead of copying it member by member; other
                // members still map by matching names.
                CreateMap<CompanyRolesApplicationModel, ApplicationViewModel>().ForMember(dest => dest.Application, src => src.MapFrom(acc => acc)).ReverseMap();
                // Same pattern: the whole CompanyRolesModel becomes NitViewModel.Nit, and Roles
                // maps by name through the RoleModel to NitRoleViewModel map below. The reverse
                // direction lets RequestPermissions turn a NitViewModel back into a
                // CompanyRolesModel.
                CreateMap<CompanyRolesModel, NitViewModel>().ForMember(dest => dest.Nit, src => src.MapFrom(acc => acc)).ReverseMap();
                CreateMap<RoleModel, NitRoleViewModel>().ReverseMap();
                CreateMap<ApplicationInfoModel, ApplicationNewNitViewModel>().ReverseMap();
                CreateMap<PermissionRequestModel, RequestNitAccesWithUserNameModel>().ReverseMap();

            }
        }

        /// <summary>
        /// Pairs transport DTOs with domain models for users, applications, verification,
        /// responses, utilities, data party, portal login and orders; every map in this profile is
        /// two-way.
        /// </summary>
        private class DtoModelProfile : Profile
        {
            public DtoModelProfile()
            {
                //Application
                CreateMap<ApplicationInfoModel, CompanyRolesContractApplications>().ReverseMap();
                //User
                CreateMap<UserDTO, UserModel>().ReverseMap();
                CreateMap<UserProfileDTO, UserProfileModel>().ReverseMap();
                CreateMap<RegisterUserDTO, RegisterUserModel>().ReverseMap();
                CreateMap<RegisterUserExistInAppDTO, RegisterUserExistInAppModel>().ReverseMap();
                //Application
                CreateMap<ApplicationInfoDTO, ApplicationInfoModel>().ReverseMap();
                CreateMap<VerifyNitResponseDTO, VerifyNitModel>().ReverseMap();
                CreateMap<RoleApplicationDTO, RoleModel>().ReverseMap();
                CreateMap<VerifyUserRequestDTO, VerifyUserRequestModel>().ReverseMap();
                CreateMap<RequestNitAccesWithUserNameDTO, RequestNitAccesWithUserNameModel>().ReverseMap();
                CreateMap<CityDTO, CityModel>().ReverseMap();
                CreateMap<PermissionRequestDTO, PermissionRequestModel>().ReverseMap();
                //Response
                CreateMap<ValidateUserDataDTO, ValidateUserResponseModel>().ReverseMap();
                CreateMap<TokenResponseDTO, TokenResponseModel>().ReverseMap();
                CreateMap<UserInfoResponseDTO, UserInfoResponseModel>().ReverseMap();
                //Application
                CreateMap<RoleDTO, RoleModel>().ReverseMap();
                //Utils
                CreateMap<MessageVariableDTO, MessageVariableModel>().ReverseMap();
                CreateMap<RequestContactDTO, RequestContactModel>().ReverseMap();
                // Maps RequestContactModel onto its own type, which gives a member-by-member copy.
                CreateMap<RequestContactModel, RequestContactModel>().ReverseMap();

                //DataParty
                CreateMap<DataPartyRequestModel, DataPartyDTO>().ReverseMap();

                //Portal Login
                CreateMap<CompanyRolesApplicationModel, CompanyRolesApplicationDTO>().ReverseMap();
                CreateMap<CompanyRolesModel, CompanyRolesDTO>().ReverseMap();

                //Order
                CreateMap<RequestPollModel, RequestPollDTO>().ReverseMap();
            }
        }
    }
}

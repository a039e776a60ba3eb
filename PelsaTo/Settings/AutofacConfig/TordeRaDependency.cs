/*
 * Registers the portal's mapper, data repositories, web-service repositories and services in
 * Prism's container, each as a singleton. Every constructor that asks for one of these interfaces
 * gets the same instance for the life of the container, so any state it keeps is shared by all
 * pages and services that use it.
 */
using Base.Infraestructure.Repositories.Data;
using Base.Infraestructure.Repositories.WS;
using Common.Base.Dependencies.Mapper;
using Common.Shared.Services;
using Domain.Base.Services;
using Domain.Base.Services.Contingency;
using Domain.Base.Services.Payments;
using Domain.Base.Services.PortalLogin;
using Infraestructure.Base.Repositories.Data;
using Infraestructure.Base.Repositories.WS;
using LibraryShared.Classes.Dependencies;
using PelsaTo.Classes.Dependency;
using PelsaTo.Settings.AutoMapperConfig;
using Prism.Ioc;

namespace PelsaTo.Settings.AutofacConfig
{
    /// <summary>
    /// Registra los servicios y repositorios del portal (sesión, aplicaciones, utilidades).
    /// </summary>
    public static class TordeRaDependency
    {
        public static void Register(IContainerRegistry containerRegistry)
        {
            // MapperDependency returns AutoMapper's static Mapper.Instance, so that static mapper
            // must be initialized before GetMapper is first called. Registering it here does not
            // configure it.
            containerRegistry.RegisterSingleton<IMapperDependency, MapperDependency>();

            //Repositories Data
            containerRegistry.RegisterSingleton<ITokenRepository, TokenRepository>();
            containerRegistry.RegisterSingleton<IUserRepository, UserRepository>();
            containerRegistry.RegisterSingleton<IUserProfileRepository, UserProfileRepository>();
            containerRegistry.RegisterSingleton<IRoleRepository, RoleRepository>();
            containerRegistry.RegisterSingleton<IUpdateDatesRepository, UpdateDatesRepository>();
            containerRegistry.RegisterSingleton<IApplicationInfoRepository, ApplicationInfoRepository>();
            containerRegistry.RegisterSingleton<ITermsRepository, TermsRepository>();

            //Repositories WS
            containerRegistry.RegisterSingleton<IWSUserRepository, WSUserRepository>();
            containerRegistry.RegisterSingleton<IWSUtilRepository, WSUtilRepository>();
            containerRegistry.RegisterSingleton<IWsContingencyRepository, WsContingencyRepository>();
            containerRegistry.RegisterSingleton<IWsApplicationRepository, WsApplicationRepository>();
            // WSDataPartyRepository is registered under its own class with no interface, so it is
            // supplied only to constructors that ask for that concrete class.
            containerRegistry.RegisterSingleton<WSDataPartyRepository>();

            //Services
            containerRegistry.RegisterSingleton<IUpdateDatesService, UpdateDatesService>();
            containerRegistry.RegisterSingleton<IUserPortalLoginService, UserPortalLoginService>();
            containerRegistry.RegisterSingleton<IContingencyService, ContingencyService>();
            containerRegistry.RegisterSingleton<IUtilService, UtilService>();
            containerRegistry.RegisterSingleton<IApplicationService, ApplicationService>();
            // ITordeRaDependency resolves to TordeRaDependencyClient, which is a single shared
            // instance like every other registration here.
            containerRegistry.RegisterSingleton<ITordeRaDependency, TordeRaDependencyClient>();
            containerRegistry.RegisterSingleton<IDataPartyService, DataPartyService>();
            containerRegistry.RegisterSingleton<IJsonService, JsonService>();
            containerRegistry.RegisterSingleton<ICredictCardService, CredictCardService>();
        }
    }
}

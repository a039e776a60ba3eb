using Common.Base.Dependencies.Logout;
using Domain.Concreto.Clasess.Dependency;
using Domain.Concreto.Services;
using Infraestructure.Concreto.Repositories.Data;
using Infraestructure.Concreto.Repositories.WS;
using Prism.Ioc;

namespace LibraryBase.Concret.Settings
{
    /// <summary>
    /// Registra los servicios y repositorios del módulo de concreto.
    /// </summary>
    public static class DependenciesConcretContainer
    {
        public static void Register(IContainerRegistry containerRegistry)
        {
            //Repositories Data
            containerRegistry.RegisterSingleton<IAccountRepository, AccountRepository>();
            containerRegistry.RegisterSingleton<IOrderConcretoRepository, OrderConcretoRepository>();

            //Repositories WS
            containerRegistry.RegisterSingleton<IWsAccountRepository, WsAccountRepository>();

            //Services
            containerRegistry.RegisterSingleton<IAccountService, AccountService>();
            containerRegistry.RegisterSingleton<ILogoutDependency, LogoutDependencyClient>();
        }
    }
}

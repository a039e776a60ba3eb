/*
 * Registers the concrete module's repositories, services and components in the Prism container.
 * Each one is a singleton, so every resolve of an interface returns the same shared instance. The
 * calls are grouped into data repositories, web-service repositories, services and components.
 */
using Common.Base.Dependencies.Logout;
using Domain.Concreto.Clasess.Dependency;
using Domain.Concreto.Services;
using Domain.Concreto.Services.BlockOrders;
using Domain.Concreto.Services.Order;
using Domain.Concreto.Services.Product;
using Infraestructure.Base.Repositories.WS;
using Infraestructure.Concreto.Repositories.Data;
using Infraestructure.Concreto.Repositories.WS;
using Infraestructure.Concreto.Repositories.WS.BlockOrders;
using Infraestructure.Concreto.Repositories.WS.Order;
using Infraestructure.Concreto.Repositories.WS.Product;
using LibraryShared.Classes.Components.Timer;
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
            // Being a singleton, this repository is one instance for every class that resolves it,
            // so any state it holds is shared by all of them.
            containerRegistry.RegisterSingleton<IOrderConcretoRepository, OrderConcretoRepository>();

            //Repositories WS
            containerRegistry.RegisterSingleton<IWsAccountRepository, WsAccountRepository>();
            // Each web-service repository is also a single shared instance.
            containerRegistry.RegisterSingleton<IWsAlertsRepository, WsAlertsRepository>();
            containerRegistry.RegisterSingleton<IWsOrderRepository, WsOrderRepository>();
            containerRegistry.RegisterSingleton<IWSProductRepository, WSProductRepository>();
            containerRegistry.RegisterSingleton<IWsFestiveDayRepository, WsFestiveDayRepository>();
            containerRegistry.RegisterSingleton<IWsUpdateOrderRepository, WsUpdateOrderRepository>();
            containerRegistry.RegisterSingleton<IWsBlockOrderRepository, WsBlockOrderRepository>();
            containerRegistry.RegisterSingleton<IWSFinancialRepository, WSFinancialRepository>();
            containerRegistry.RegisterSingleton<IWSComplaintsRepository, WSComplaintsRepository>();
            containerRegistry.RegisterSingleton<IWsPaymentRepository, WsPaymentRepository>();
            // The score-experience repository is registered here, apart from its service further
            // below.
            containerRegistry.RegisterSingleton<IScoreExperienceRepository, ScoreExperienceRepository>();

            //Services
            containerRegistry.RegisterSingleton<IAccountService, AccountService>();
            // Each service interface is bound to exactly one implementation class here.
            containerRegistry.RegisterSingleton<IAlertsService, AlertsService>();
            containerRegistry.RegisterSingleton<IOrderService, OrderService>();
            containerRegistry.RegisterSingleton<IProductService, ProductService>();
            containerRegistry.RegisterSingleton<IFestiveDayService, FestiveDayService>();
            containerRegistry.RegisterSingleton<IUpdateOrderService, UpdateOrderService>();
            containerRegistry.RegisterSingleton<IBlockOrderService, BlockOrderService>();
            containerRegistry.RegisterSingleton<IFinancialService, FinancialService>();
            containerRegistry.RegisterSingleton<IComplaintsService, ComplaintsService>();
            containerRegistry.RegisterSingleton<IPaymentService, PaymentService>();
            // IScoreExperienceConcretoService is bound to a class named ScoreExperience, without
            // the Service suffix the other implementations carry. Look for that name when tracing
            // it.
            containerRegistry.RegisterSingleton<IScoreExperienceConcretoService, ScoreExperience>();
            // This is the ILogoutDependency that TordeRaDependencyClient.Logout calls DeleteAll
            // on. Logging out therefore clears the concrete module's data through
            // LogoutDependencyClient.
            containerRegistry.RegisterSingleton<ILogoutDependency, LogoutDependencyClient>();

            //Components
            containerRegistry.RegisterSingleton<ITimerComponent, TimerComponent>();
        }
    }
}

// Stand-in for Prism.Forms / Prism.Unity.Forms (not served here): only the members PelsaTo uses.
// The application base: builds the Unity container, runs the registrations and starts the app,
// all inside the constructor, as the app expects from `new App(initializer)`.
using Prism.Ioc;
using Prism.Navigation;
using Prism.Unity;
using Unity;
using Xamarin.Forms;

namespace Prism
{
    /// <summary>
    /// Registrations the platform head adds before the app's own (preferences store, analytics...).
    /// </summary>
    public interface IPlatformInitializer
    {
        void RegisterTypes(IContainerRegistry containerRegistry);
    }

    /// <summary>
    /// A Xamarin.Forms application whose pages and view models come from the container.
    /// </summary>
    public abstract class PrismApplicationBase : Application
    {
        private readonly UnityContainerRegistry _registry;

        protected PrismApplicationBase() : this(null)
        {
        }

        /// <summary>
        /// Creates the container, registers Prism's own services, then the platform's
        /// (<paramref name="initializer"/>, may be null) and the app's, creates the app's
        /// navigation service and calls <see cref="OnInitialized"/>.
        /// </summary>
        protected PrismApplicationBase(IPlatformInitializer initializer)
        {
            _registry = new UnityContainerRegistry(new UnityContainer());
            RegisterRequiredTypes(_registry);
            initializer?.RegisterTypes(_registry);
            RegisterTypes(_registry);

            // Pages popped outside the navigation service (hardware back, Navigation.PopModalAsync)
            // still get their navigation callbacks.
            ModalPopped += (sender, e) => PageNavigationService.OnModalPoppedOutside(this, e.Modal);

            NavigationService = _registry.Resolve<INavigationService>();
            OnInitialized();
        }

        /// <summary>The running Prism application (Application.Current), or null.</summary>
        public static new PrismApplicationBase Current => Application.Current as PrismApplicationBase;

        /// <summary>The application's container.</summary>
        public IContainerProvider Container => _registry;

        /// <summary>
        /// The application's navigation service. Its page is the one on top when it navigates,
        /// unless set through <see cref="IPageAware"/>.
        /// </summary>
        protected INavigationService NavigationService { get; }

        internal UnityContainerRegistry Registry => _registry;

        protected abstract void RegisterTypes(IContainerRegistry containerRegistry);

        protected abstract void OnInitialized();

        private static void RegisterRequiredTypes(UnityContainerRegistry registry)
        {
            IUnityContainer container = registry.Instance;
            container.RegisterInstance<IContainerProvider>(registry);
            container.RegisterInstance<IContainerRegistry>(registry);
            // A new navigation service each time: view models get one bound to their own page.
            container.RegisterFactory<INavigationService>(c => new PageNavigationService(registry));
            container.RegisterInstance<Prism.Events.IEventAggregator>(new Prism.Events.EventAggregator());
        }
    }
}

namespace Prism.Unity
{
    /// <summary>
    /// The Prism application over the Unity container.
    /// </summary>
    public abstract class PrismApplication : PrismApplicationBase
    {
        protected PrismApplication() : base(null)
        {
        }

        protected PrismApplication(IPlatformInitializer initializer) : base(initializer)
        {
        }
    }

    /// <summary>
    /// Reaches the Unity container behind Prism's container abstractions.
    /// </summary>
    public static class PrismIocExtensions
    {
        public static IUnityContainer GetContainer(this IContainerRegistry containerRegistry)
        {
            return ((UnityContainerRegistry)containerRegistry).Instance;
        }

        public static IUnityContainer GetContainer(this IContainerProvider containerProvider)
        {
            return ((UnityContainerRegistry)containerProvider).Instance;
        }
    }
}

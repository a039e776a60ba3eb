// Stand-in for Prism.Forms (not served here): only the members PelsaTo uses.
using System;
using Prism.Navigation;
using Prism.Unity;
using Unity;
using Unity.Resolution;
using Xamarin.Forms;

namespace Prism.Mvvm
{
    /// <summary>
    /// Binds a page to its view model, resolved from the container with a navigation service of
    /// its own: <c>prism:ViewModelLocator.AutowireViewModel="True"</c>.
    /// </summary>
    public static class ViewModelLocator
    {
        public static readonly BindableProperty AutowireViewModelProperty =
            BindableProperty.CreateAttached("AutowireViewModel", typeof(bool?), typeof(ViewModelLocator), null, propertyChanged: OnAutowireViewModelChanged);

        public static bool? GetAutowireViewModel(BindableObject bindable)
        {
            return (bool?)bindable.GetValue(AutowireViewModelProperty);
        }

        public static void SetAutowireViewModel(BindableObject bindable, bool? value)
        {
            bindable.SetValue(AutowireViewModelProperty, value);
        }

        /// <summary>
        /// Binds the page when its view model type is known (registered with the page, or by
        /// convention); leaves it alone otherwise.
        /// </summary>
        internal static void AutowireIfKnown(Page page)
        {
            PrismApplicationBase application = PrismApplicationBase.Current;
            Type viewModelType = application == null ? null : FindViewModelType(application.Registry, page.GetType());
            if (viewModelType != null)
            {
                Bind(application.Registry, page, viewModelType);
            }
        }

        private static void OnAutowireViewModelChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (!(newValue is bool autowire) || !autowire || !(bindable is Page page))
            {
                return;
            }

            PrismApplicationBase application = PrismApplicationBase.Current
                ?? throw new InvalidOperationException($"{page.GetType().Name} asks for its view model, but no PrismApplication is running.");
            Type viewModelType = FindViewModelType(application.Registry, page.GetType())
                ?? throw new InvalidOperationException($"No view model found for {page.GetType().FullName}: register it with RegisterForNavigation<{page.GetType().Name}, TViewModel>() or name it by convention (.Views. -> .ViewModels., name + \"ViewModel\").");
            Bind(application.Registry, page, viewModelType);
        }

        private static void Bind(UnityContainerRegistry registry, Page page, Type viewModelType)
        {
            var navigationService = registry.Resolve<INavigationService>();
            ((IPageAware)navigationService).Page = page;
            page.BindingContext = registry.Instance.Resolve(viewModelType, new DependencyOverride(typeof(INavigationService), navigationService));
            PageLifecycle.Attach(page);
        }

        /// <summary>
        /// The view model registered with the view, else the convention's: namespace ".Views." to
        /// ".ViewModels.", the view's name + "ViewModel", in the view's assembly.
        /// </summary>
        private static Type FindViewModelType(UnityContainerRegistry registry, Type viewType)
        {
            Type registered = registry.GetRegisteredViewModelType(viewType);
            if (registered != null)
            {
                return registered;
            }

            string viewName = viewType.FullName;
            if (viewName == null || !viewName.Contains(".Views."))
            {
                return null;
            }

            return viewType.Assembly.GetType(viewName.Replace(".Views.", ".ViewModels.") + "ViewModel");
        }
    }
}

// Stand-in for Prism.Unity.Forms (not served here): Prism's container abstractions over the
// real Unity container, plus the table of pages registered for navigation.
using System;
using System.Collections.Generic;
using System.Reflection;
using Prism.Ioc;
using Unity;
using Unity.Injection;
using Xamarin.Forms;

namespace Prism.Unity
{
    internal sealed class UnityContainerRegistry : IContainerRegistry, IContainerProvider
    {
        private readonly Dictionary<string, Type> _pagesByName = new Dictionary<string, Type>(StringComparer.Ordinal);
        private readonly Dictionary<Type, Type> _viewModelsByView = new Dictionary<Type, Type>();

        public UnityContainerRegistry(IUnityContainer container)
        {
            Instance = container;
        }

        public IUnityContainer Instance { get; }

        public IContainerRegistry Register<TFrom, TTo>() where TTo : TFrom
        {
            Instance.RegisterType<TFrom, TTo>();
            return this;
        }

        public IContainerRegistry Register(Type from, Type to)
        {
            Instance.RegisterType(from, to);
            return this;
        }

        public IContainerRegistry RegisterSingleton<TFrom, TTo>() where TTo : TFrom
        {
            Instance.RegisterSingleton<TFrom, TTo>();
            return this;
        }

        public IContainerRegistry RegisterSingleton<T>()
        {
            Instance.RegisterSingleton<T>();
            return this;
        }

        public IContainerRegistry RegisterInstance<T>(T instance)
        {
            Instance.RegisterInstance<T>(instance);
            return this;
        }

        public IContainerRegistry RegisterForNavigation<TView>(string name = null) where TView : Page
        {
            RegisterPage(typeof(TView), null, name);
            return this;
        }

        public IContainerRegistry RegisterForNavigation<TView, TViewModel>(string name = null)
            where TView : Page
            where TViewModel : class
        {
            RegisterPage(typeof(TView), typeof(TViewModel), name);
            return this;
        }

        public bool IsRegistered<T>()
        {
            return Instance.IsRegistered(typeof(T));
        }

        public object Resolve(Type type)
        {
            return Instance.Resolve(type);
        }

        public T Resolve<T>()
        {
            return Instance.Resolve<T>();
        }

        /// <summary>The page type registered under <paramref name="name"/>, or null.</summary>
        public Type GetPageType(string name)
        {
            return _pagesByName.TryGetValue(name, out Type type) ? type : null;
        }

        /// <summary>The view model registered with <paramref name="viewType"/>, or null.</summary>
        public Type GetRegisteredViewModelType(Type viewType)
        {
            return _viewModelsByView.TryGetValue(viewType, out Type type) ? type : null;
        }

        private void RegisterPage(Type viewType, Type viewModelType, string name)
        {
            // Page names are kept only in this table. Prism instead adds each page to the
            // container as a named registration, so here a page cannot be resolved from Unity by
            // its navigation name.
            _pagesByName[string.IsNullOrEmpty(name) ? viewType.Name : name] = viewType;
            if (viewModelType != null)
            {
                _viewModelsByView[viewType] = viewModelType;
            }

            // Pages are built through their parameterless constructor when they have one: Unity
            // would otherwise pick the longest one (NavigationPage(Page root) with a blank page).
            if (viewType.GetConstructor(BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null) != null)
            {
                Instance.RegisterType(viewType, viewType, null, null, new InjectionConstructor());
            }
        }
    }
}

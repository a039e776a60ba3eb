// Stand-in for Prism.Core / Prism.Forms (not served here): only the members PelsaTo uses.
using System;
using Xamarin.Forms;

namespace Prism.Ioc
{
    /// <summary>
    /// Registrations into the application's container.
    /// </summary>
    public interface IContainerRegistry
    {
        /// <summary>A new <typeparamref name="TTo"/> on every resolve of <typeparamref name="TFrom"/>.</summary>
        IContainerRegistry Register<TFrom, TTo>() where TTo : TFrom;

        /// <summary>A new <paramref name="to"/> on every resolve of <paramref name="from"/>.</summary>
        IContainerRegistry Register(Type from, Type to);

        /// <summary>One <typeparamref name="TTo"/> for every resolve of <typeparamref name="TFrom"/>.</summary>
        IContainerRegistry RegisterSingleton<TFrom, TTo>() where TTo : TFrom;

        /// <summary>One <typeparamref name="T"/> for every resolve of itself.</summary>
        IContainerRegistry RegisterSingleton<T>();

        /// <summary>This instance for every resolve of <typeparamref name="T"/>.</summary>
        IContainerRegistry RegisterInstance<T>(T instance);

        /// <summary>
        /// Makes the page reachable by navigation under <paramref name="name"/> (default: the
        /// type's name); its view model is found by convention.
        /// </summary>
        IContainerRegistry RegisterForNavigation<TView>(string name = null) where TView : Page;

        /// <summary>
        /// Makes the page reachable by navigation under <paramref name="name"/> (default: the view
        /// type's name), with <typeparamref name="TViewModel"/> as its binding context.
        /// </summary>
        IContainerRegistry RegisterForNavigation<TView, TViewModel>(string name = null)
            where TView : Page
            where TViewModel : class;

        bool IsRegistered<T>();
    }

    /// <summary>
    /// Resolution from the application's container.
    /// </summary>
    public interface IContainerProvider
    {
        object Resolve(Type type);

        T Resolve<T>();
    }
}

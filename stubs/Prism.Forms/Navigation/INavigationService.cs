// Stand-in for Prism.Forms (not served here): only the members PelsaTo uses.
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Prism.Navigation
{
    /// <summary>
    /// Navigation by registered page names, from the page the service belongs to.
    /// </summary>
    public interface INavigationService
    {
        /// <summary>
        /// Navigates to <paramref name="name"/>: "A" pushes A from the service's page, "/A/B"
        /// replaces the main page, "../" goes back one page; a failure is reported in the result.
        /// </summary>
        Task<INavigationResult> NavigateAsync(string name, INavigationParameters parameters = null, bool? useModalNavigation = null, bool animated = true);

        /// <summary>
        /// Leaves the service's page (the navigation stack first, else the modal stack), handing
        /// <paramref name="parameters"/> to the page shown next.
        /// </summary>
        Task<INavigationResult> GoBackAsync(INavigationParameters parameters = null, bool? useModalNavigation = null, bool animated = true);

        /// <summary>Pops the service's navigation page to its root page.</summary>
        Task<INavigationResult> GoBackToRootAsync(INavigationParameters parameters = null);
    }

    /// <summary>
    /// Whether a navigation succeeded, and why not.
    /// </summary>
    public interface INavigationResult
    {
        bool Success { get; }

        Exception Exception { get; }
    }

    /// <summary>
    /// Something bound to a page: the navigation service navigates from <see cref="Page"/>.
    /// </summary>
    public interface IPageAware
    {
        Page Page { get; set; }
    }

    /// <summary>
    /// How the page receiving the parameters was reached.
    /// </summary>
    public enum NavigationMode
    {
        Back,
        New,
        Forward,
        Refresh,
    }

    /// <summary>Called on a new page (and its view model) before it is shown.</summary>
    public interface IInitialize
    {
        void Initialize(INavigationParameters parameters);
    }

    /// <summary>Called on the page left and the page shown by a navigation.</summary>
    public interface INavigationAware
    {
        void OnNavigatedFrom(INavigationParameters parameters);

        void OnNavigatedTo(INavigationParameters parameters);
    }

    internal sealed class NavigationResult : INavigationResult
    {
        public static readonly NavigationResult Succeeded = new NavigationResult(null);

        public NavigationResult(Exception exception)
        {
            Exception = exception;
        }

        public bool Success => Exception == null;

        public Exception Exception { get; }
    }
}

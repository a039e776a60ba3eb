// Stand-in for Prism.Forms (not served here): navigation by registered page names, written to
// run without a native renderer (Xamarin.Forms' own stacks only).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Prism.Common;
using Prism.Unity;
using Xamarin.Forms;

namespace Prism.Navigation
{
    /// <summary>
    /// The navigation service of one page (<see cref="Page"/>), or of the application when no
    /// page is set (it then navigates from the page on top).
    /// </summary>
    internal sealed class PageNavigationService : INavigationService, IPageAware
    {
        /// <summary>Pages this service is popping itself: their Popped events are not reported twice.</summary>
        private static readonly HashSet<Page> OwnPops = new HashSet<Page>();

        private readonly UnityContainerRegistry _registry;

        public PageNavigationService(UnityContainerRegistry registry)
        {
            _registry = registry;
        }

        public Page Page { get; set; }

        public Task<INavigationResult> NavigateAsync(string name, INavigationParameters parameters = null, bool? useModalNavigation = null, bool animated = true)
        {
            return RunAsync($"NavigateAsync(\"{name}\")", () => NavigateCoreAsync(name, parameters, useModalNavigation, animated));
        }

        public Task<INavigationResult> GoBackAsync(INavigationParameters parameters = null, bool? useModalNavigation = null, bool animated = true)
        {
            return RunAsync("GoBackAsync()", () => GoBackCoreAsync(parameters, useModalNavigation, animated));
        }

        public Task<INavigationResult> GoBackToRootAsync(INavigationParameters parameters = null)
        {
            return RunAsync("GoBackToRootAsync()", () => GoBackToRootCoreAsync(parameters));
        }

        /// <summary>A navigation page lost its top page without this service (hardware back...).</summary>
        internal static void OnNavigationPagePopped(object sender, NavigationEventArgs e)
        {
            if (OwnPops.Remove(e.Page))
            {
                return;
            }

            NavigationParameters parameters = WithMode(null, NavigationMode.Back);
            PageLifecycle.InvokeOnChain<INavigationAware>(e.Page, aware => aware.OnNavigatedFrom(parameters));
            PageLifecycle.InvokeOnChain<INavigationAware>(((NavigationPage)sender).CurrentPage, aware => aware.OnNavigatedTo(parameters));
        }

        /// <summary>A modal page was popped without this service (hardware back...).</summary>
        internal static void OnModalPoppedOutside(Application application, Page modal)
        {
            if (OwnPops.Remove(modal))
            {
                return;
            }

            NavigationParameters parameters = WithMode(null, NavigationMode.Back);
            PageLifecycle.InvokeOnChain<INavigationAware>(modal, aware => aware.OnNavigatedFrom(parameters));
            PageLifecycle.InvokeOnChain<INavigationAware>(VisibleRoot(application), aware => aware.OnNavigatedTo(parameters));
        }

        private static async Task<INavigationResult> RunAsync(string operation, Func<Task> navigate)
        {
            try
            {
                await navigate();
                return NavigationResult.Succeeded;
            }
            catch (Exception e)
            {
                // Prism reports failures in the result only; this stand-in also prints them, with
                // the stack trace, because callers rarely look at the result.
                Console.Error.WriteLine($"Navigation failed: {operation}: {e}");
                return new NavigationResult(e);
            }
        }

        private async Task NavigateCoreAsync(string name, INavigationParameters parameters, bool? useModalNavigation, bool animated)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentException("The navigation name is empty.", nameof(name));
            }

            // Neither this path nor the going-back ones ask the leaving page or its view model for
            // IConfirmNavigation or IConfirmNavigationAsync, so nothing can refuse or cancel the
            // navigation here; Prism asks them first and stops when they answer no.
            Application application = CurrentApplication();
            var newParameters = WithMode(parameters, NavigationMode.New);
            var segments = new List<string>();
            foreach (string segment in name.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // "Page?key=value" adds its query to the parameters.
                int query = segment.IndexOf('?');
                if (query >= 0)
                {
                    foreach (KeyValuePair<string, object> entry in new NavigationParameters(segment.Substring(query + 1)))
                    {
                        newParameters.Add(entry.Key, entry.Value);
                    }
                }

                segments.Add((query >= 0 ? segment.Substring(0, query) : segment).Trim());
            }

            var cursor = new Cursor(segments);
            // With nothing on screen yet, "A" can only mean the new main page.
            if (name.TrimStart().StartsWith("/", StringComparison.Ordinal) || application.MainPage == null)
            {
                await NavigateAbsoluteAsync(application, cursor, newParameters);
            }
            else
            {
                await NavigateRelativeAsync(application, cursor, parameters, newParameters, useModalNavigation, animated);
            }
        }

        /// <summary>"/A/NavigationPage/B": the path becomes the whole screen, modal pages removed.</summary>
        private async Task NavigateAbsoluteAsync(Application application, Cursor cursor, NavigationParameters parameters)
        {
            var created = new List<Page>();
            Page root = await CreateTreeAsync(cursor, created);
            Initialize(created, parameters);

            if (application.MainPage != null)
            {
                PageLifecycle.InvokeOnChain<INavigationAware>(VisibleRoot(application), aware => aware.OnNavigatedFrom(parameters));
            }

            while (application.NavigationProxy.ModalStack.Count > 0)
            {
                IReadOnlyList<Page> modals = application.NavigationProxy.ModalStack;
                Page top = modals[modals.Count - 1];
                OwnPops.Add(top);
                await application.NavigationProxy.PopModalAsync(false);
                OwnPops.Remove(top);
            }

            application.MainPage = root;

            // What the root page could not hold ("/A/B" with A a plain page) is shown modally.
            while (cursor.HasMore)
            {
                var pushed = new List<Page>();
                Page page = await CreateTreeAsync(cursor, pushed);
                Initialize(pushed, parameters);
                created.AddRange(pushed);
                await application.NavigationProxy.PushModalAsync(page, false);
            }

            foreach (Page page in created)
            {
                PageLifecycle.InvokeOn<INavigationAware>(page, aware => aware.OnNavigatedTo(parameters));
            }
        }

        /// <summary>
        /// "A/B" pushes from the service's page, "../" goes back one page first.
        /// </summary>
        private async Task NavigateRelativeAsync(Application application, Cursor cursor, INavigationParameters given, NavigationParameters newParameters, bool? useModalNavigation, bool animated)
        {
            Page host = ServicePage(application);
            Page left = PageUtilities.GetCurrentPage(application.MainPage);
            bool leftNotified = false;

            int back = 0;
            while (cursor.HasMore && cursor.Peek() == "..")
            {
                cursor.Next();
                back++;
            }

            if (back > 0)
            {
                NavigationParameters backParameters = WithMode(given, NavigationMode.Back);
                PageLifecycle.InvokeOnChain<INavigationAware>(left, aware => aware.OnNavigatedFrom(backParameters));
                leftNotified = true;
                Page shown = host;
                NavigationPage stack = FindNavigationPage(host);
                if (back > 1 && useModalNavigation != true && stack != null && stack.StackDepth > back)
                {
                    // The pages between are removed unseen; only the top one is popped.
                    List<Page> pages = stack.Navigation.NavigationStack.ToList();
                    for (int i = pages.Count - back; i < pages.Count - 1; i++)
                    {
                        stack.Navigation.RemovePage(pages[i]);
                    }

                    back = 1;
                }

                for (int i = 0; i < back; i++)
                {
                    shown = await PopOneAsync(application, PageUtilities.GetInnermostPage(shown), useModalNavigation, animated);
                }

                host = PageUtilities.GetInnermostPage(shown);
                if (!cursor.HasMore)
                {
                    PageLifecycle.InvokeOnChain<INavigationAware>(shown, aware => aware.OnNavigatedTo(backParameters));
                    return;
                }
            }

            var created = new List<Page>();
            while (cursor.HasMore)
            {
                var pushed = new List<Page>();
                Page page = await CreateTreeAsync(cursor, pushed);
                Initialize(pushed, newParameters);
                created.AddRange(pushed);

                if (!leftNotified)
                {
                    PageLifecycle.InvokeOnChain<INavigationAware>(left, aware => aware.OnNavigatedFrom(newParameters));
                    leftNotified = true;
                }

                NavigationPage navigationPage = FindNavigationPage(host);
                bool modal = useModalNavigation == true || navigationPage == null || page is NavigationPage || page is FlyoutPage;
                if (modal)
                {
                    await application.NavigationProxy.PushModalAsync(page, animated);
                }
                else
                {
                    await navigationPage.PushAsync(page, animated);
                }

                host = PageUtilities.GetInnermostPage(page);
            }

            foreach (Page page in created)
            {
                PageLifecycle.InvokeOn<INavigationAware>(page, aware => aware.OnNavigatedTo(newParameters));
            }
        }

        private async Task GoBackCoreAsync(INavigationParameters parameters, bool? useModalNavigation, bool animated)
        {
            Application application = CurrentApplication();
            NavigationParameters backParameters = WithMode(parameters, NavigationMode.Back);
            Page host = ServicePage(application);
            Page leaving = PageToPop(application, host, useModalNavigation, out _)
                ?? throw new InvalidOperationException($"There is no page to go back to from {Describe(host)}.");
            PageLifecycle.InvokeOnChain<INavigationAware>(leaving, aware => aware.OnNavigatedFrom(backParameters));
            Page shown = await PopOneAsync(application, host, useModalNavigation, animated);
            PageLifecycle.InvokeOnChain<INavigationAware>(shown, aware => aware.OnNavigatedTo(backParameters));
        }

        private async Task GoBackToRootCoreAsync(INavigationParameters parameters)
        {
            Application application = CurrentApplication();
            Page host = ServicePage(application);
            NavigationPage navigationPage = FindNavigationPage(host)
                ?? throw new InvalidOperationException($"{Describe(host)} is not inside a NavigationPage.");
            if (navigationPage.StackDepth < 2)
            {
                return;
            }

            NavigationParameters backParameters = WithMode(parameters, NavigationMode.Back);
            PageLifecycle.InvokeOnChain<INavigationAware>(navigationPage.CurrentPage, aware => aware.OnNavigatedFrom(backParameters));
            await navigationPage.PopToRootAsync(false);
            PageLifecycle.InvokeOnChain<INavigationAware>(navigationPage.CurrentPage, aware => aware.OnNavigatedTo(backParameters));
        }

        /// <summary>
        /// What going back from <paramref name="host"/> removes: the top of its navigation page
        /// (unless modal navigation is asked for), else the top modal page; null when nothing.
        /// </summary>
        private static Page PageToPop(Application application, Page host, bool? useModalNavigation, out NavigationPage navigationPage)
        {
            navigationPage = FindNavigationPage(host);
            bool canPopStack = navigationPage != null && navigationPage.StackDepth > 1;
            IReadOnlyList<Page> modals = application.NavigationProxy.ModalStack;
            if (canPopStack && (useModalNavigation != true || modals.Count == 0))
            {
                return navigationPage.CurrentPage;
            }

            navigationPage = null;
            return modals.Count > 0 && useModalNavigation != false ? modals[modals.Count - 1] : null;
        }

        /// <summary>Goes back one page from <paramref name="host"/>; returns the page now shown there.</summary>
        private static async Task<Page> PopOneAsync(Application application, Page host, bool? useModalNavigation, bool animated)
        {
            Page popped = PageToPop(application, host, useModalNavigation, out NavigationPage navigationPage)
                ?? throw new InvalidOperationException($"There is no page to go back to from {Describe(host)}.");
            // No page is destroyed here: neither a popped page, nor the pages removed by "../" or
            // replaced by an absolute path, gets IDestructible.Destroy in this stub, while Prism
            // destroys pages that navigation takes away, along with their view models.
            OwnPops.Add(popped);
            try
            {
                if (navigationPage != null)
                {
                    await navigationPage.PopAsync(animated);
                    return navigationPage.CurrentPage;
                }

                await application.NavigationProxy.PopModalAsync(animated);
                return VisibleRoot(application);
            }
            finally
            {
                // Normally taken out by the Popped handler already.
                OwnPops.Remove(popped);
            }
        }

        /// <summary>
        /// Builds the page named at the cursor: a NavigationPage takes the rest of the path as its
        /// stack, a master-detail (flyout) page the next page as its detail.
        /// </summary>
        private async Task<Page> CreateTreeAsync(Cursor cursor, List<Page> created)
        {
            Page page = CreatePage(cursor.Next());
            created.Add(page);
            if (page is NavigationPage navigationPage)
            {
                while (cursor.HasMore && cursor.Peek() != "..")
                {
                    Page child = await CreateTreeAsync(cursor, created);
                    if (child is NavigationPage)
                    {
                        throw new InvalidOperationException("A NavigationPage cannot be pushed into another NavigationPage.");
                    }

                    await navigationPage.PushAsync(child, false);
                }
            }
            else if (page is FlyoutPage flyoutPage && cursor.HasMore)
            {
                flyoutPage.Detail = await CreateTreeAsync(cursor, created);
            }

            return page;
        }

        private Page CreatePage(string name)
        {
            if (name == "..")
            {
                throw new InvalidOperationException("\"../\" is only understood at the start of a relative path.");
            }

            Type pageType = _registry.GetPageType(name)
                ?? throw new InvalidOperationException($"No page is registered for navigation as '{name}' (RegisterForNavigation<TView>(\"{name}\")).");
            var page = (Page)_registry.Resolve(pageType);
            PageLifecycle.Prepare(page);
            return page;
        }

        private static void Initialize(IEnumerable<Page> pages, NavigationParameters parameters)
        {
            foreach (Page page in pages)
            {
                // Only IInitialize runs in this stub; Prism also awaits IInitializeAsync on the
                // page and its view model.
                PageLifecycle.InvokeOn<IInitialize>(page, aware => aware.Initialize(parameters));
            }
        }

        /// <summary>The service's page while it is on the application's tree, else the page on top.</summary>
        private Page ServicePage(Application application)
        {
            for (Element element = Page; element != null; element = element.Parent)
            {
                if (element == application)
                {
                    return Page;
                }
            }

            return PageUtilities.GetCurrentPage(application.MainPage)
                ?? throw new InvalidOperationException("There is no page to navigate from: navigate to an absolute path (\"/Page\") first.");
        }

        private static NavigationPage FindNavigationPage(Page page)
        {
            for (Element element = page; element != null && !(element is Application); element = element.Parent)
            {
                if (element is NavigationPage navigationPage)
                {
                    return navigationPage;
                }
            }

            return null;
        }

        /// <summary>The outermost page on screen: the top modal page, else the main page.</summary>
        private static Page VisibleRoot(Application application)
        {
            IReadOnlyList<Page> modals = application.NavigationProxy.ModalStack;
            return modals.Count > 0 ? modals[modals.Count - 1] : application.MainPage;
        }

        private static Application CurrentApplication()
        {
            return Application.Current ?? throw new InvalidOperationException("No Xamarin.Forms application is running.");
        }

        private static NavigationParameters WithMode(INavigationParameters parameters, NavigationMode mode)
        {
            NavigationParameters copy = NavigationParameters.CopyOf(parameters);
            copy.Mode = mode;
            return copy;
        }

        private static string Describe(Page page)
        {
            return page == null ? "(no page)" : page.GetType().Name;
        }

        private sealed class Cursor
        {
            private readonly IReadOnlyList<string> _segments;
            private int _index;

            public Cursor(IReadOnlyList<string> segments)
            {
                _segments = segments;
            }

            public bool HasMore => _index < _segments.Count;

            public string Peek()
            {
                return _segments[_index];
            }

            public string Next()
            {
                return _segments[_index++];
            }
        }
    }
}

// Stand-in for Prism.Forms (not served here): calls the lifecycle interfaces (IInitialize,
// INavigationAware, IPageLifecycleAware) on a page and on its own binding context.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Prism.AppModel;
using Prism.Common;
using Prism.Mvvm;
using Xamarin.Forms;

namespace Prism.Navigation
{
    internal static class PageLifecycle
    {
        private static readonly ConditionalWeakTable<Page, object> Attached = new ConditionalWeakTable<Page, object>();

        /// <summary>
        /// Wires a page once: its Appearing/Disappearing events reach IPageLifecycleAware, and a
        /// navigation page reports pops made outside the navigation service.
        /// </summary>
        public static void Attach(Page page)
        {
            if (page == null || Attached.TryGetValue(page, out _))
            {
                return;
            }

            Attached.Add(page, new object());
            page.Appearing += (sender, e) => InvokeOn<IPageLifecycleAware>(page, aware => aware.OnAppearing());
            page.Disappearing += (sender, e) => InvokeOn<IPageLifecycleAware>(page, aware => aware.OnDisappearing());
            if (page is NavigationPage navigationPage)
            {
                navigationPage.Popped += PageNavigationService.OnNavigationPagePopped;
            }
        }

        /// <summary>
        /// Makes a page built by navigation ready: wired, and bound to its view model when it has
        /// none of its own and does not refuse autowiring; the same for the pages it contains.
        /// </summary>
        public static void Prepare(Page page)
        {
            if (page == null)
            {
                return;
            }

            Attach(page);
            if (ViewModelLocator.GetAutowireViewModel(page) == null && !HasOwnBindingContext(page))
            {
                ViewModelLocator.AutowireIfKnown(page);
            }

            switch (page)
            {
                case FlyoutPage flyoutPage:
                    Prepare(flyoutPage.Flyout);
                    break;
                case MultiPage<Page> multiPage:
                    foreach (Page child in multiPage.Children)
                    {
                        Prepare(child);
                    }

                    break;
            }
        }

        /// <summary>Calls <paramref name="action"/> on the page and its own binding context.</summary>
        public static void InvokeOn<T>(Page page, Action<T> action) where T : class
        {
            foreach (object target in TargetsOf(page))
            {
                if (target is T aware)
                {
                    action(aware);
                }
            }
        }

        /// <summary>
        /// Calls <paramref name="action"/> on the page and the pages shown inside it (navigation
        /// page current page, master-detail detail, tab), and on their own binding contexts.
        /// </summary>
        public static void InvokeOnChain<T>(Page page, Action<T> action) where T : class
        {
            var seen = new HashSet<object>(ReferenceComparer.Instance);
            for (Page current = page; current != null; current = PageUtilities.GetInnerPage(current))
            {
                foreach (object target in TargetsOf(current))
                {
                    if (seen.Add(target) && target is T aware)
                    {
                        action(aware);
                    }
                }
            }
        }

        /// <summary>
        /// Whether the page has a binding context that is its own, not the one inherited from the
        /// page holding it.
        /// </summary>
        public static bool HasOwnBindingContext(Page page)
        {
            object context = page.BindingContext;
            return context != null && !(page.Parent is BindableObject parent && ReferenceEquals(parent.BindingContext, context));
        }

        private static IEnumerable<object> TargetsOf(Page page)
        {
            if (page == null)
            {
                yield break;
            }

            yield return page;
            if (HasOwnBindingContext(page))
            {
                yield return page.BindingContext;
            }
        }

        private sealed class ReferenceComparer : IEqualityComparer<object>
        {
            public static readonly ReferenceComparer Instance = new ReferenceComparer();

            public new bool Equals(object x, object y)
            {
                return ReferenceEquals(x, y);
            }

            public int GetHashCode(object obj)
            {
                return RuntimeHelpers.GetHashCode(obj);
            }
        }
    }
}

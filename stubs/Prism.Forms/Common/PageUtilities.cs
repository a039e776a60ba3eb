// Stand-in for Prism.Forms (not served here): only the members PelsaTo uses.
using System.Collections.Generic;
using Xamarin.Forms;

namespace Prism.Common
{
    public static class PageUtilities
    {
        /// <summary>
        /// The page on top: the last modal page if any, else <paramref name="mainPage"/>; then,
        /// inside it, the current page of a navigation page, the detail of a master-detail page,
        /// the current page of a tabbed page, all the way down.
        /// </summary>
        public static Page GetCurrentPage(Page mainPage)
        {
            if (mainPage == null)
            {
                return null;
            }

            IReadOnlyList<Page> modals = mainPage.Navigation.ModalStack;
            Page top = modals.Count > 0 ? modals[modals.Count - 1] : mainPage;
            return GetInnermostPage(top);
        }

        internal static Page GetInnermostPage(Page page)
        {
            while (true)
            {
                Page inner = GetInnerPage(page);
                if (inner == null)
                {
                    return page;
                }

                page = inner;
            }
        }

        /// <summary>The page shown inside a container page, or null for a plain page.</summary>
        public static Page GetInnerPage(Page page)
        {
            switch (page)
            {
                case NavigationPage navigationPage:
                    return navigationPage.CurrentPage;
                case FlyoutPage flyoutPage:
                    return flyoutPage.Detail;
                case IPageContainer<Page> container:
                    return container.CurrentPage;
                default:
                    return null;
            }
        }
    }
}

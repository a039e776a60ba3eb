// What a platform renderer does for page lifecycles: the pages on screen get Appearing once
// when they come on screen and Disappearing once when they leave, and count as rendered
// (IsPlatformEnabled, which DisplayAlert waits for).
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Prism.Common;
using Xamarin.Forms;

namespace DeviceStandIn
{
    internal sealed class ScreenTracker
    {
        private readonly ConditionalWeakTable<object, object> _watched = new ConditionalWeakTable<object, object>();
        private List<Page> _shown = new List<Page>();
        private bool _syncing;
        private bool _syncAgain;

        /// <summary>Forgets the pages of a closed app (without Disappearing).</summary>
        public void Reset()
        {
            _shown = new List<Page>();
        }

        /// <summary>
        /// The pages on screen, outermost first: the main page or the top full-screen modal page,
        /// the pages shown inside it, then popup pages above it (the page under a popup stays on
        /// screen).
        /// </summary>
        public static List<Page> VisiblePages(Application application)
        {
            var pages = new List<Page>();
            if (application?.MainPage == null)
            {
                return pages;
            }

            IReadOnlyList<Page> modals = application.NavigationProxy.ModalStack;
            int baseIndex = modals.Count - 1;
            while (baseIndex >= 0 && IsPopup(modals[baseIndex]))
            {
                baseIndex--;
            }

            AddChain(pages, baseIndex >= 0 ? modals[baseIndex] : application.MainPage);
            for (int i = baseIndex + 1; i < modals.Count; i++)
            {
                AddChain(pages, modals[i]);
            }

            return pages;
        }

        /// <summary>The page on top (popup or modal first), as the user sees it.</summary>
        public static Page TopRoot(Application application)
        {
            if (application?.MainPage == null)
            {
                return null;
            }

            IReadOnlyList<Page> modals = application.NavigationProxy.ModalStack;
            return modals.Count > 0 ? modals[modals.Count - 1] : application.MainPage;
        }

        public static bool IsPopup(Page page)
        {
            for (System.Type type = page.GetType(); type != null; type = type.BaseType)
            {
                if (type.FullName == "Rg.Plugins.Popup.Pages.PopupPage")
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>Brings the lifecycle of the pages in line with what is on screen now.</summary>
        public void Sync(Application application)
        {
            if (_syncing)
            {
                // A lifecycle callback changed the screen: sync again once this pass is over.
                _syncAgain = true;
                return;
            }

            _syncing = true;
            try
            {
                do
                {
                    _syncAgain = false;
                    SyncOnce(application);
                }
                while (_syncAgain);
            }
            finally
            {
                _syncing = false;
            }
        }

        private void SyncOnce(Application application)
        {
            Watch(application);
            List<Page> now = VisiblePages(application);
            List<Page> before = _shown;
            _shown = now;
            for (int i = before.Count - 1; i >= 0; i--)
            {
                if (!now.Contains(before[i]))
                {
                    before[i].SendDisappearing();
                }
            }

            foreach (Page page in now)
            {
                Watch(page);
                page.IsPlatformEnabled = true;
                page.SendAppearing();
                if (_syncAgain)
                {
                    // The screen changed under us; the next pass starts from what is there now.
                    _shown = now.TakeWhile(shown => shown != page).Concat(new[] { page }).ToList();
                    return;
                }
            }
        }

        private static void AddChain(List<Page> pages, Page page)
        {
            for (; page != null; page = PageUtilities.GetInnerPage(page))
            {
                pages.Add(page);
                if (page is FlyoutPage flyoutPage && flyoutPage.Flyout != null)
                {
                    pages.Add(flyoutPage.Flyout);
                }
            }
        }

        /// <summary>Syncs again as soon as something changes what is on screen.</summary>
        private void Watch(object target)
        {
            if (target == null || _watched.TryGetValue(target, out _))
            {
                return;
            }

            _watched.Add(target, new object());
            switch (target)
            {
                case Application application:
                    application.PropertyChanged += (sender, e) =>
                    {
                        if (e.PropertyName == nameof(Application.MainPage))
                        {
                            Sync(application);
                        }
                    };
                    application.ModalPushed += (sender, e) => Sync(application);
                    application.ModalPopped += (sender, e) => Sync(application);
                    break;
                case Page page:
                    // Property changes come before Xamarin.Forms' Pushed/Popped/ModalPopped events,
                    // so pages appear before the navigation callbacks of those events run, as they
                    // do when the navigation service pushes or pops.
                    page.PropertyChanged += (sender, e) =>
                    {
                        switch (e.PropertyName)
                        {
                            case nameof(Page.Parent):
                            case nameof(NavigationPage.CurrentPage):
                            case nameof(FlyoutPage.Detail):
                            case nameof(FlyoutPage.Flyout):
                                SyncCurrent();
                                break;
                        }
                    };
                    if (page is MultiPage<Page> multiPage)
                    {
                        multiPage.CurrentPageChanged += (sender, e) => SyncCurrent();
                    }

                    break;
            }
        }

        private void SyncCurrent()
        {
            if (Application.Current != null)
            {
                Sync(Application.Current);
            }
        }
    }
}

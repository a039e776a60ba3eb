/*
 * Registers the portal's pages with Prism's container so that navigation can reach each page by
 * its type name. Most pages are paired with their view model here, so navigating to the page also
 * creates and binds that view model.
 */
using LibraryBase.Cement.Views.Pages.Navigation;
using LibraryShared.ViewModels.Pages;
using LibraryShared.ViewModels.Popups;
using LibraryShared.Views.Pages;
using LibraryShared.Views.Popups;
using PelsaTo.ViewModels.Pages;
using PelsaTo.ViewModels.Pages.AccessControl;
using PelsaTo.ViewModels.Pages.TordeRa;
using PelsaTo.ViewModels.Pages.TordeRa.Permissions;
using PelsaTo.Views.Pages;
using PelsaTo.Views.Pages.AccesControl;
using PelsaTo.Views.Pages.TordeRa;
using Prism.Ioc;
using Xamarin.Forms;

namespace PelsaTo.Settings.AutofacConfig
{
    /// <summary>
    /// Registra las páginas del portal para la navegación por nombre.
    /// </summary>
    public static class PageTordeRaContainer
    {
        public static void Register(IContainerRegistry containerRegistry)
        {
            // NavigationPage gets no view model. It is registered so that a navigation path can
            // name it and wrap the following page in a navigation stack.
            containerRegistry.RegisterForNavigation<NavigationPage>();
            containerRegistry.RegisterForNavigation<LoginPage, LoginPageViewModel>();
            containerRegistry.RegisterForNavigation<HelpViewPage, HelpViewPageViewModel>();
            // Unlike its neighbours, TordeRaMainPage gets no view model in this pairing.
            containerRegistry.RegisterForNavigation<TordeRaMainPage>();
            containerRegistry.RegisterForNavigation<TordeRaHomePage, TordeRaHomePageViewModel>();
            containerRegistry.RegisterForNavigation<PermissionsNitListPage, PermissionsNitListPageViewModel>();
            containerRegistry.RegisterForNavigation<PermissionsForApplicationPage, PermissionsForApplicationPageViewModel>();
            containerRegistry.RegisterForNavigation<AddNewNitPage, AddNewNitPageViewModel>();
            // The popup is registered in the same way as the pages, so it is opened by navigating
            // to its name.
            containerRegistry.RegisterForNavigation<SelectAccountPopupPage, SelectAccountPopupPageViewModel>();
            containerRegistry.RegisterForNavigation<RequestPermissionPage, RequestPermissionPageViewModel>();
            containerRegistry.RegisterForNavigation<WebSitePage, WebSitePageViewModel>();
        }
    }
}

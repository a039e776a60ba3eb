using PelsaTo.ViewModels.Pages.AccessControl;
using PelsaTo.Views.Pages.AccesControl;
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
            containerRegistry.RegisterForNavigation<NavigationPage>();
            containerRegistry.RegisterForNavigation<LoginPage, LoginPageViewModel>();
            containerRegistry.RegisterForNavigation<HelpViewPage, HelpViewPageViewModel>();
        }
    }
}

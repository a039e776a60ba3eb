using LibraryBase.Cement.ViewModels;
using LibraryBase.Cement.Views.Pages.Navigation;
using Prism.Ioc;

namespace LibraryBase.Cement.Settings
{
    /// <summary>
    /// Registra las páginas del módulo para la navegación por nombre.
    /// </summary>
    public static class PagesCementContainer
    {
        public static void Register(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterForNavigation<CementMainPage>();
            containerRegistry.RegisterForNavigation<CementContainerPage, CementContainerPageViewModel>();
        }
    }
}

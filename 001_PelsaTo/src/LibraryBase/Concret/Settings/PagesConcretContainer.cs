using LibraryBase.Concret.ViewModels;
using LibraryBase.Concret.Views.Pages.Navigation;
using Prism.Ioc;

namespace LibraryBase.Concret.Settings
{
    /// <summary>
    /// Registra las páginas del módulo para la navegación por nombre.
    /// </summary>
    public static class PagesConcretContainer
    {
        public static void Register(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterForNavigation<ConcretMainPage>();
            containerRegistry.RegisterForNavigation<ConcretContainerPage, ConcretContainerPageViewModel>();
        }
    }
}

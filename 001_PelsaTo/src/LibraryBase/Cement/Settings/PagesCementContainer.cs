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
        }
    }
}

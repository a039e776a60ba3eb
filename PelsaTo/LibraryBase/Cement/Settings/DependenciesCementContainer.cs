using Prism.Ioc;

namespace LibraryBase.Cement.Settings
{
    /// <summary>
    /// Registra los servicios y repositorios del módulo.
    /// </summary>
    public static class DependenciesCementContainer
    {
        public static void Register(IContainerRegistry containerRegistry)
        {
        }
    }
}

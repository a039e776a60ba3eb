using Prism.Ioc;

namespace LibraryBase.Concret.Settings
{
    /// <summary>
    /// Registra los servicios y repositorios del módulo.
    /// </summary>
    public static class DependenciesConcretContainer
    {
        public static void Register(IContainerRegistry containerRegistry)
        {
        }
    }
}

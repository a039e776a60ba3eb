using Prism.Ioc;

namespace LibraryShared
{
    /// <summary>
    /// Puntos de arranque compartidos que la aplicación llama desde App.
    /// </summary>
    public static class AppShared
    {
        public static void RegisterTypesAgosOne(IContainerRegistry containerRegistry)
        {
        }

        public static void OnInitializedAgosOne()
        {
        }

        public static void OnStartAgosOne()
        {
        }
    }
}

namespace LibraryShared.Classes.Dependencies
{
    /// <summary>
    /// Acciones de la aplicación principal que los módulos piden.
    /// </summary>
    public interface ITordeRaDependency
    {
        /// <summary>
        /// Cierra la sesión y vuelve al inicio de sesión.
        /// </summary>
        void Logout();
    }
}

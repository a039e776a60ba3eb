namespace Common.Base.Dependencies.Logout
{
    /// <summary>
    /// Borra los datos locales de un módulo al cerrar la sesión.
    /// </summary>
    public interface ILogoutDependency
    {
        void DeleteAll();
    }
}

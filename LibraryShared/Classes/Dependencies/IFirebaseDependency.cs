namespace LibraryShared.Classes.Dependencies
{
    /// <summary>
    /// Analítica de la plataforma.
    /// </summary>
    public interface IFirebaseDependency
    {
        void SendEvent(string category, string action);

        void SetUserId(string userId);
    }
}

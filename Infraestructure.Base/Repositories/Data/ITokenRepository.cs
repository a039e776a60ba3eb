namespace Base.Infraestructure.Repositories.Data
{
    /// <summary>
    /// Tokens de la sesión guardados en las preferencias.
    /// </summary>
    public interface ITokenRepository
    {
        string GetTokenLogin();

        string GetTokenConcreto();

        string GetTokenCemento();
    }
}

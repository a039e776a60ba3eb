namespace Domain.Base.Services.PortalLogin
{
    /// <summary>
    /// Eventos de la verificación del usuario.
    /// </summary>
    public interface IVerifyUserService
    {
    }
}

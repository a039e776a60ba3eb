namespace Common.Base.Dependencies.Handlers
{
    /// <summary>
    /// Manejador TLS de la plataforma, entregado a los repositorios WS.
    /// </summary>
    public interface ITlsClientHandler
    {
    }
}

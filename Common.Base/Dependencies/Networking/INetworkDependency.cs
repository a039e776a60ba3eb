namespace Common.Base.Dependencies.Networking
{
    /// <summary>
    /// Estado de la red del dispositivo, entregado por la plataforma a los repositorios WS.
    /// </summary>
    public interface INetworkDependency
    {
    }
}

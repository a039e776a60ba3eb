using Common.Base.Dependencies.Handlers;
using Common.Base.Dependencies.Mapper;
using Common.Base.Dependencies.Networking;

namespace Infraestructure.Base.Repositories.Base.WS
{
    /// <summary>
    /// Base de los repositorios de servicios web: guarda las dependencias que cada ApiClient usa.
    /// </summary>
    public abstract class WsBaseRepository
    {
        protected INetworkDependency NetworkDependency { get; }

        protected ITlsClientHandler TlsClientHandler { get; }

        protected WsBaseRepository(INetworkDependency networkDependency, IMapperDependency mapperDependency, ITlsClientHandler tlsClientHandler)
        {
            NetworkDependency = networkDependency;
            TlsClientHandler = tlsClientHandler;
        }
    }
}

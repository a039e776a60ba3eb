using AutoMapper;

namespace Common.Base.Dependencies.Mapper
{
    /// <summary>
    /// Entrega el mapeador de AutoMapper configurado por la aplicación.
    /// </summary>
    public interface IMapperDependency
    {
        IMapper GetMapper();
    }
}

using AutoMapper;
using Common.Base.Dependencies.Mapper;

namespace PelsaTo.Settings.AutoMapperConfig
{
    /// <summary>
    /// Entrega el mapeador configurado por <see cref="AutoMapperConfig.CreateMapper"/>.
    /// </summary>
    public class MapperDependency : IMapperDependency
    {
        public IMapper GetMapper() => Mapper.Instance;
    }
}

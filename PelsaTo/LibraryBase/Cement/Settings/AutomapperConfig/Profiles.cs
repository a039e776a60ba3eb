using AutoMapper;

namespace LibraryBase.Cement.Settings.AutomapperConfig
{
    /// <summary>
    /// Mapas entre DTO y entidades del módulo.
    /// </summary>
    public class DtoEntityProfile : Profile
    {
        public DtoEntityProfile()
        {
        }
    }

    /// <summary>
    /// Mapas entre entidades y modelos del módulo.
    /// </summary>
    public class EntityModelProfile : Profile
    {
        public EntityModelProfile()
        {
        }
    }

    /// <summary>
    /// Mapas entre DTO y modelos del módulo.
    /// </summary>
    public class DtoModelProfile : Profile
    {
        public DtoModelProfile()
        {
        }
    }

    /// <summary>
    /// Mapas entre modelos y view models del módulo.
    /// </summary>
    public class ModelViewModelProfile : Profile
    {
        public ModelViewModelProfile()
        {
        }
    }
}

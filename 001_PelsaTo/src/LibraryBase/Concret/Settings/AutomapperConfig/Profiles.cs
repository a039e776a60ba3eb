using AutoMapper;
using Domain.Concreto.Models;
using Infraestructure.Concreto.DTO;
using Infraestructure.Concreto.Entities;

namespace LibraryBase.Concret.Settings.AutomapperConfig
{
    /// <summary>
    /// Mapas entre DTO y entidades del módulo.
    /// </summary>
    public class DtoEntityProfile : Profile
    {
        public DtoEntityProfile()
        {
            CreateMap<AccountDTO, AccountEntity>();
        }
    }

    /// <summary>
    /// Mapas entre entidades y modelos del módulo.
    /// </summary>
    public class EntityModelProfile : Profile
    {
        public EntityModelProfile()
        {
            CreateMap<AccountEntity, AccountModel>().ReverseMap();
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

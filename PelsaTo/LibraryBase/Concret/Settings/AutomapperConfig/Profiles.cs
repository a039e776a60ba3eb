/*
 * Declares the AutoMapper maps that carry concrete-module data between web DTOs, stored entities,
 * domain models and view models. Most maps copy members by matching name. Members marked Ignore,
 * such as SelectedPourMethod on the modify-order response, are not filled by the map. For each
 * option group, DeliverDate fills five members: Date as is, DateString as invariant yyyy-MM-dd,
 * GroupDay as the Colombian Spanish abbreviated weekday plus the two-digit day, GroupDate as the
 * unpadded month number (March gives "3") and GroupMonthYear as the year alone.
 */
using System.Globalization;
using AutoMapper;
using Domain.Concreto.Models;
using Domain.Concreto.Models.Complaints.Request;
using Domain.Concreto.Models.Complaints.Response;
using Domain.Concreto.Models.Financial;
using Infraestructure.Concreto.DTO.Financial;
using LibraryShared.ViewModels.Domain.WalletStatus;
using Infraestructure.Concreto.DTO.Complaints.Request;
using Infraestructure.Concreto.DTO.Complaints.Response;
using Infraestructure.Concreto.DTO.Response;
using LibraryShared.ViewModels.Domain.Complaint;
using Domain.Concreto.Models.ModifyOrder;
using Domain.Concreto.Models.Order;
using Domain.Concreto.Models.Product;
using LibraryOrder.Concret.ViewModels.Domain;
using LibraryShared.ViewModels.Domain;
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
            // This map is one way only: account DTOs become entities, and there is no map back.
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
            // ReverseMap also lets models be mapped back into entities.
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
            //Wallet status
            CreateMap<PurseRequestModel, PurseRequestDTO>();
            // Request models map to request DTOs and response DTOs map to response models. Each
            // map follows the direction the data travels to and from the web service, so the
            // opposite direction is not configured.
            CreateMap<PurseResponseDTO, PurseResponseModel>();
            CreateMap<AdvanceRequestModel, AdvanceRequestDTO>();
            CreateMap<AdvanceResponseDTO, AdvanceResponseModel>();

            //Modify order
            CreateMap<StoreOrderModifyResponseDto, StoreOrderModifyResponseModel>().ForMember(dest => dest.SelectedPourMethod, opt => opt.Ignore());

            //Complaints
            CreateMap<ComplaintsHistoryRequestModel, ComplaintsHistoryRequestDTO>();
            CreateMap<ComplaintHistoryResponseDTO, ComplaintHistoryResponseModel>();
            CreateMap<ComplaintReasonDTO, ComplaintReasonModel>();
            CreateMap<ComplaintSubjectResponseDTO, ComplaintSubjectResponseModel>();
            CreateMap<ConfirmComplaintRequestModel, ConfirmComplaintRequestDTO>();
            CreateMap<ConfirmComplaintResponseDTO, ConfirmComplaintResponseModel>();
        }
    }

    /// <summary>
    /// Mapas entre modelos y view models del módulo.
    /// </summary>
    public class ModelViewModelProfile : Profile
    {
        public ModelViewModelProfile()
        {
            // These two maps run both ways, so view models can be turned back into response
            // models.
            CreateMap<ProductResponseModel, ProductViewModel>().ReverseMap();
            CreateMap<TypeUseResponseModel, ProductUseViewModel>().ReverseMap();
            CreateMap<ComplaintHistoryResponseModel, ComplaintHistoryItemViewModel>();
            CreateMap<PurseResponseModel, WalletDetailViewModel>();
            CreateMap<AdvanceResponseModel, WalletAdvanceViewModel>();

            //Order options
            CreateMap<OptionGroupModel, OptionGroupViewModel>()
                .ForMember(d => d.Date, o => o.MapFrom(s => s.DeliverDate))
                .ForMember(d => d.DateString, o => o.MapFrom(s => s.DeliverDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)))
                .ForMember(d => d.GroupDay, o => o.MapFrom(s => s.DeliverDate.ToString("ddd dd", CultureInfo.CreateSpecificCulture("es-CO"))))
                .ForMember(d => d.GroupDate, o => o.MapFrom(s => s.DeliverDate.Month.ToString()))
                .ForMember(d => d.GroupMonthYear, o => o.MapFrom(s => s.DeliverDate.Year.ToString()))
                .ForMember(d => d.IsWaitingPlant, o => o.MapFrom(s => s.WaitingPlant))
                .ForMember(d => d.Options, o => o.Ignore());
            // MixerCount is the number of loads in LoadList, or 0 when the list is null, so an
            // option with three loads gets 3. Enabled_PO copies EnabledPO, and the map leaves
            // Option unfilled.
            CreateMap<OptionModel, OptionViewModel>()
                .ForMember(d => d.Enabled_PO, o => o.MapFrom(s => s.EnabledPO))
                .ForMember(d => d.MixerCount, o => o.MapFrom(s => s.LoadList == null ? 0 : s.LoadList.Count))
                .ForMember(d => d.Option, o => o.Ignore());
            // The model's Interval becomes Spacing. The other members match by name.
            CreateMap<LoadModel, LoadViewModel>().ForMember(d => d.Spacing, o => o.MapFrom(s => s.Interval));
        }
    }
}

/*
 * Forwards a request to the data-party web repository. The request model is turned into a
 * DataPartyDTO by the AutoMapper instance taken from the mapper dependency, then sent, and the
 * reply string is returned.
 */
using Domain.Base.Models.Request;
using Infraestructure.Base.DTO.DataParty;
using Infraestructure.Base.Repositories.WS;
using Common.Base.Dependencies.Mapper;
using Common.Base.Exceptions;
using AutoMapper;
using System;
using System.Threading.Tasks;
using Constants.Base;

namespace Domain.Base.Services
{
    public class DataPartyService : IDataPartyService
    {
        private readonly WSDataPartyRepository _dataPartyRepository;
        private readonly IMapper _mapper;

        public DataPartyService
        (
            WSDataPartyRepository dataPartyRepository,
            IMapperDependency mapperDependency
        )
        {
            _dataPartyRepository = dataPartyRepository;
            _mapper = mapperDependency.GetMapper();
        }

        public async Task<string> DataPartySendData(DataPartyRequestModel dataPartyModel)
        {
            var payload = _mapper.Map<DataPartyDTO>(dataPartyModel);
            // A null reply becomes an empty string, so callers get a non-null result unless the
            // call throws.
            return await _dataPartyRepository.DataPartySendData(payload) ?? string.Empty;
        }
    }
}

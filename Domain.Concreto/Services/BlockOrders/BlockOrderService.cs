/*
 * Sends a request to block or unlock an order for modification through a web-service repository.
 * AutoMapper turns the domain model into a DTO, the DTO is sent, and the reply is mapped back only
 * when it reports success. Every failure reaches the caller as one controlled error with a fixed
 * message for the user.
 */
using AutoMapper;
using Base.Infraestructure.Repositories.Data;
using Common.Base.Dependencies.Mapper;
using Common.Base.Dependencies.Preferences;
using Common.Base.Exceptions;
using Common.Base.Helper;
using Common.Concreto.Exceptions;
using Constants.Base;
using Domain.Concreto.Models.BlockOrders;
using Infraestructure.Concreto.DTO.BlockOrders;
using Infraestructure.Concreto.Repositories.WS.BlockOrders;
using System;
using System.Threading.Tasks;

namespace Domain.Concreto.Services.BlockOrders
{
    public class BlockOrderService : IBlockOrderService
    {
        private IWsBlockOrderRepository _wsBlockOrderRepository;
        private IMapper _mapper;
        public BlockOrderService(IWsBlockOrderRepository wsBlockOrderRepository, IMapperDependency mapperDependency)
        {
            _wsBlockOrderRepository = wsBlockOrderRepository;
            _mapper = mapperDependency.GetMapper();
        }

        public async Task<BlockOrderModifyModelResponse> ToBlockModifyOrder(BlockOrderModifyModelRequest model)
        {
            try
            {
                var requestDTO = _mapper.Map<BlockOrderModifyRequestDto>(model);

                BlockOrderModifyResponseDto blockOrderModifyResponseDto
                = await _wsBlockOrderRepository.ToBlockAndUnlockModify(requestDTO, "service-user", "<PASSWORD>");

                // A ResponseCode of 0 means success, and any other code is treated as a refusal.
                if (blockOrderModifyResponseDto.ResponseCode == 0)
                {
                    return _mapper.Map<BlockOrderModifyModelResponse>(blockOrderModifyResponseDto);
                }
                throw new Exception(blockOrderModifyResponseDto.Message);
            }
            catch (Exception) 
            {
                // Catches the exception thrown just above as well as mapping and repository
                // failures. Callers therefore never see the service's own message, only this fixed
                // one.
                throw new WsControlledErrorException("Tu pedido está siendo tratado por nuestro centro de despachos lo cual impide modificarlo. Espera unos minutos e inténtalo de nuevo");
            }
        }
    }
}

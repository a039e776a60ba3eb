/*
 * Maps domain request models to DTOs with AutoMapper, sends them through the order web-service
 * repository and maps the replies back to domain models. The two contingency methods read
 * Message.Error on the reply and throw a plain Exception with the server text. The availability,
 * confirmation, modification and token methods use try/catch instead: a GeneralException is
 * rethrown unchanged, while any other failure writes the timestamp-zero date as
 * GlobalConfig.LAST_SYNC in user preferences and surfaces as SyncErrorException. The confirmation
 * methods also catch TaskCanceledException, reset LAST_SYNC and rethrow it as is. No call depends
 * on another, and the only state is the injected dependencies.
 */
using AutoMapper;
using Base.Infraestructure.Repositories.Data;
using Common.Base.Dependencies.Mapper;
using Common.Base.Dependencies.Preferences;
using Common.Base.Exceptions;
using Common.Base.Helper;
using Common.Concreto.Exceptions;
using Constants.Base;
using Domain.Concreto.Models.ModifyOrder;
using Domain.Concreto.Models.Order;
using Domain.Concreto.Models.Order.Contingency;
using Domain.Concreto.Models.Order.Contingency.ConfirmOrder;
using Infraestructure.Concreto.DTO.Order;
using Infraestructure.Concreto.DTO.Order.Contingency;
using Infraestructure.Concreto.DTO.Order.Contingency.ConfirmOrder;
using Infraestructure.Concreto.DTO.Request;
using Infraestructure.Concreto.DTO.Response;
using Infraestructure.Concreto.Repositories.WS.Order;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Domain.Concreto.Services.Order
{
    /// <summary>
    /// Wraps order availability, confirmation, modification, contingency and token cancellation
    /// calls to the order web service.
    /// </summary>
    public class UpdateOrderService : IUpdateOrderService
    {
        private IWsUpdateOrderRepository _wsUpdateOrderRepository;
        private ITokenRepository _tokenRepository;
        private IMapper _mapper;
        /// <summary>
        /// Preferences store that the failure paths write LAST_SYNC into.
        /// </summary>
        private IUserPreferencesDependency _preferences;
        public UpdateOrderService(IWsUpdateOrderRepository wsUpdateOrderRepository, ITokenRepository tokenRepository, IMapperDependency mapperDependency, IUserPreferencesDependency preferences)
        {
            _wsUpdateOrderRepository = wsUpdateOrderRepository;
            // The mapper is fetched once here and reused by every method.
            _mapper = mapperDependency.GetMapper();
            _preferences = preferences;
            _tokenRepository = tokenRepository;
        }

        public async Task<ContingencyStateResponseModel> GetContingencyStatus()
        {
            ContingencyStateResponseModel contingencyStateResponseModel;
            var responseDTO = await _wsUpdateOrderRepository.GetContingencyStatus();
            // The service reports failures in Message.Error rather than by throwing, so the check
            // turns them into an exception carrying the server text.
            if (!responseDTO.Message.Error)
            {
                // Only the Data payload is mapped; the Message wrapper is dropped once it shows no
                // error.
                contingencyStateResponseModel = _mapper.Map<ContingencyStateResponseModel>(responseDTO.Data);
            }
            else
            {
                // This path neither resets LAST_SYNC nor uses SyncErrorException, unlike the
                // try/catch methods below.
                throw new Exception(responseDTO.Message.Message);
            }
            return contingencyStateResponseModel;
        }

        public async Task<ResponseConfirmOrderContingencyModel> ConfirmOrderInContingency(ConfirmOrderContingencyModel request)
        {
            var requestDTO = _mapper.Map<ConfirmOrderContingencyDTO>(request);
            ResponseConfirmOrderContingencyModel responseConfirmOrderContingencyModel;
            // The service takes a list, so the single order is wrapped in a one-element list.
            List<ConfirmOrderContingencyDTO> listOrder = new List<ConfirmOrderContingencyDTO>()
            {
                requestDTO
            };
            var responseDTO = await _wsUpdateOrderRepository.ConfirmOrderInContingency(listOrder);
            // Same Message.Error check as GetContingencyStatus, applied to the reply for the
            // one-element list.
            if (!responseDTO.Message.Error)
            {
                responseConfirmOrderContingencyModel = _mapper.Map<ResponseConfirmOrderContingencyModel>(responseDTO.Data);
            }
            else
            {
                throw new Exception(responseDTO.Message.Message);
            }
            return responseConfirmOrderContingencyModel;
        }

        /// <summary>
        /// The user and password go straight to the repository with the mapped DTO; this service
        /// does not keep them.
        /// </summary>
        public async Task<StoreOrderModifyResponseModel> GetDisponibilityModifyAsycn(StoreOrderModifyRequestModel request, string user, string password)
        {
            var requestDTO = _mapper.Map<StoreOrderModifyRequestDto>(request);
            StoreOrderModifyResponseModel storeOrderModifyResponseModel;
            try
            {
                var responseDTO = await _wsUpdateOrderRepository.GetDisponibilityModifyAsycn(requestDTO,user,password);
                storeOrderModifyResponseModel = _mapper.Map<StoreOrderModifyResponseModel>(responseDTO);
            }
            catch (GeneralException gen)
            {
                // This clause comes before catch (Exception), so a GeneralException skips the
                // LAST_SYNC reset and keeps its own type.
                throw gen;
            }
            catch (Exception ex)
            {
                // Stores the date for Unix timestamp 0, formatted with the round-trip "O" pattern,
                // as the last sync time before the error is rethrown.
                _preferences.StoreStringValue(GlobalConfig.LAST_SYNC, DateHelper.ConvertFromUnixSecondsTimestamp(0).ToString("O"));
                // Only the message text is passed on; the original exception's type is not carried
                // into SyncErrorException.
                throw new SyncErrorException(ex.Message);
            }
            return storeOrderModifyResponseModel;
        }

        public async Task<WebOrderModel> GetDisponibilityAsycn(StoreOrderModel request)
        {
            var requestDTO = _mapper.Map<StoreOrderDTO>(request);
            // Source is always overwritten with "APP", whatever the request model held.
            requestDTO.Source = "APP";
            WebOrderModel webOrderModel;
            try
            {
                // Unlike the modify variant, this availability call sends no user or password.
                var responseDTO = await _wsUpdateOrderRepository.GetDisponibilityAsycn(requestDTO);
                webOrderModel = _mapper.Map<WebOrderModel>(responseDTO);
            }
            catch (GeneralException gen)
            {
                throw gen;
            }
            catch (Exception ex)
            {
                _preferences.StoreStringValue(GlobalConfig.LAST_SYNC, DateHelper.ConvertFromUnixSecondsTimestamp(0).ToString("O"));
                throw new SyncErrorException(ex.Message);
            }
            return webOrderModel;
        }

        public async Task<ConfirmResponseModel> ConfirmOrderAsycn(BaseConfirmOrderModel request)
        {
            var requestDTO = _mapper.Map<BaseConfirmOrderDTO>(request);
                ConfirmResponseModel response;
            try
            {
                // The reply DTO is mapped to ConfirmResponseModel only if the call returns without
                // throwing; there is no Message.Error check here.
                var responseDTO = await  _wsUpdateOrderRepository.ConfirmOrderAsycn(requestDTO);
                response = _mapper.Map<ConfirmResponseModel>(responseDTO);
            }
            catch (GeneralException genEx) { throw genEx; }
            catch (TaskCanceledException taskEx) { _preferences.StoreStringValue(GlobalConfig.LAST_SYNC, DateHelper.ConvertFromUnixSecondsTimestamp(0).ToString("O")); throw taskEx; }
            catch (Exception ex)
            {
                // Reached for anything other than GeneralException and TaskCanceledException; the
                // cancellation clause above also resets LAST_SYNC but rethrows the original
                // exception instead of wrapping it.
                _preferences.StoreStringValue(GlobalConfig.LAST_SYNC, DateHelper.ConvertFromUnixSecondsTimestamp(0).ToString("O"));
                throw new SyncErrorException(ex.Message);
            }
            return response;
        }

        public async Task<ConfirmModifyResponseModel> ConfirmOrderModifyAsycn(ConfirmModifyRequestModel request, string user, string password)
        {
            var requestDTO = _mapper.Map<ConfirmModifyRequestDto>(request);
            ConfirmModifyResponseModel response;
            try
            {
                // Passes the credentials through like GetDisponibilityModifyAsycn, and uses the
                // same three-way catch as ConfirmOrderAsycn.
                var responseDTO = await _wsUpdateOrderRepository.ConfirmOrderModifyAsycn(requestDTO, user, password);
                response = _mapper.Map<ConfirmModifyResponseModel>(responseDTO);
            }
            catch (GeneralException genEx) { throw genEx; }
            catch (TaskCanceledException taskEx) { _preferences.StoreStringValue(GlobalConfig.LAST_SYNC, DateHelper.ConvertFromUnixSecondsTimestamp(0).ToString("O")); throw taskEx; }
            catch (Exception ex)
            {
                _preferences.StoreStringValue(GlobalConfig.LAST_SYNC, DateHelper.ConvertFromUnixSecondsTimestamp(0).ToString("O"));
                throw new SyncErrorException(ex.Message);
            }
            // Returned only when the repository call and the mapping both succeed; every failure
            // path above ends in a throw.
            return response;
        }
        /// <summary>
        /// Same error policy as the other calls: GeneralException passes through, anything else
        /// resets the last sync time and becomes SyncErrorException.
        /// </summary>
        public async Task CancelTokenAsync(string orderToken)
        {
            try
            {
                // The token is handed over unchanged and nothing is returned on success.
                await _wsUpdateOrderRepository.CancelTokenAsync(orderToken);
            }
            catch (GeneralException genEx) { throw genEx; }
            catch (Exception ex)
            {
                // There is no TaskCanceledException clause here, so a cancellation is also wrapped
                // into SyncErrorException after the reset.
                _preferences.StoreStringValue(GlobalConfig.LAST_SYNC, DateHelper.ConvertFromUnixSecondsTimestamp(0).ToString("O"));
                throw new SyncErrorException(ex.Message);
            }
        }
    }
}

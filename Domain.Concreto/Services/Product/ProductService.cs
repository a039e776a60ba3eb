/*
 * Fetches product data, characteristic lists and purchase orders through a web-service product
 * repository and maps the DTOs to domain models with AutoMapper. It also turns schedule
 * dictionaries into hour and minute option lists. The three sync lookups share one error path. A
 * GeneralException passes through unchanged. Any other exception stores the Unix epoch as the
 * LAST_SYNC preference and is rethrown as SyncErrorException with the same message.
 * FindProductListMelvira wraps errors without touching LAST_SYNC, and GetPurchaseOrders lets every
 * exception propagate.
 */
using AutoMapper;
using Base.Infraestructure.Repositories.Data;
using Common.Base.Dependencies.Mapper;
using Common.Base.Dependencies.Preferences;
using Common.Base.Exceptions;
using Common.Base.Helper;
using Common.Concreto.Exceptions;
using Constants.Base;
using Domain.Concreto.Models.Product;
using Infraestructure.Concreto.DTO.Product;
using Infraestructure.Concreto.DTO.Response;
using Infraestructure.Concreto.Repositories.WS.Product;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Domain.Concreto.Services.Product
{
    public class ProductService : IProductService
    {
        private IWSProductRepository _wsProductRepository;
        private ITokenRepository _tokenRepository;
        private IMapper _mapper;
        private IUserPreferencesDependency _preferences;
        public ProductService(IWSProductRepository wsProductRepository, ITokenRepository tokenRepository, IMapperDependency mapperDependency, IUserPreferencesDependency preferences)
        {
            _wsProductRepository = wsProductRepository;
            _mapper = mapperDependency.GetMapper();
            _preferences = preferences;
            _tokenRepository = tokenRepository;
        }

        public async Task<List<TypeUseResponseModel>> GetProductCharacteristicsAsync()
        {
            try
            {
                List<TypeUseResponseDTO> response = await _wsProductRepository.GetProductCharacteristicsAsync();
                return _mapper.Map<List<TypeUseResponseModel>>(response);
            }
            catch (GeneralException genEx) { throw genEx; }
            catch (Exception ex)
            {
                // Timestamp 0, formatted with the round-trip "O" pattern, replaces the stored last
                // sync time before the error is raised.
                _preferences.StoreStringValue(GlobalConfig.LAST_SYNC, DateHelper.ConvertFromUnixSecondsTimestamp(0).ToString("O"));
                throw new SyncErrorException(ex.Message);
            }
        }

        public async Task<List<ProductResponseModel>> FindProductsOfAccountAsync(string projectId)
        {
            try
            {
                List<ProductResponseDTO> response = await _wsProductRepository.FindProductsOfAccountAsync(projectId);
                return _mapper.Map<List<ProductResponseModel>>(response);
            }
            catch (GeneralException genEx) { throw genEx; }
            catch (Exception ex)
            {
                _preferences.StoreStringValue(GlobalConfig.LAST_SYNC, DateHelper.ConvertFromUnixSecondsTimestamp(0).ToString("O"));
                throw new SyncErrorException(ex.Message);
            }
        }

        public async Task<List<ProductResponseModel>> FindProductsFrequentAsync(string projectId)
        {
            try
            {
                // Calls the same repository method as FindProductsOfAccountAsync, so for a given
                // projectId both return the same mapped list.
                List<ProductResponseDTO> response = await _wsProductRepository.FindProductsOfAccountAsync(projectId);
                return _mapper.Map<List<ProductResponseModel>>(response);
            }
            catch (GeneralException genEx) { throw genEx; }
            catch (Exception ex)
            {
                _preferences.StoreStringValue(GlobalConfig.LAST_SYNC, DateHelper.ConvertFromUnixSecondsTimestamp(0).ToString("O"));
                throw new SyncErrorException(ex.Message);
            }
        }

        public async Task<List<ProductsMelviraResponseModel>> FindProductListMelvira(ProductsMelviraRequestModel request)
        {
            
                // The mapping runs before the try block, so a mapping failure reaches the caller
                // as is, not as a SyncErrorException.
                var requestDTO = _mapper.Map<ProductsMelviraRequestDTO>(request);
            try
            {
                var response = await _wsProductRepository.FindAllProductsOfAccountMelvira(requestDTO, "service-user", "<PASSWORD>");
                return _mapper.Map<List<ProductsMelviraResponseModel>>(response);
            }
            catch (GeneralException) { throw; }
            catch (Exception ex)
            {
                // Unlike the other lookups, this path does not reset LAST_SYNC. The plain throw
                // above keeps the original stack trace of a GeneralException.
                throw new SyncErrorException(ex.Message);
            }
        }

        public async Task<List<PurchaseOrderResponseModel>> GetPurchaseOrders(PurchaseOrderRequestModel request) 
        {
            var requestDTO = _mapper.Map<PurchaseOrderRequestDTO>(request);
            var response = await _wsProductRepository.GetPurchaseOrders(requestDTO);
            // There is no try block here, so repository and mapping exceptions reach the caller
            // unchanged.
            return _mapper.Map<List<PurchaseOrderResponseModel>>(response);
        }

        public List<Models.Order.ScheduleHourModel> MapperSegmentHours(Models.Order.SegmentAndScheduleModel segmentAndScheduleModel)
        {
            // Produces one entry per schedule key, in dictionary order. Description is the key as
            // text, so hour 9 shows as "9".
            return segmentAndScheduleModel.Schedule.Select(s => new Models.Order.ScheduleHourModel
            {
                Hour = s.Key,
                Description = s.Key.ToString()
            }).ToList();
        }

        public List<Models.Order.ScheduleMinuteModel> MapperSegmentMinutes(Dictionary<int, List<string>> schedule, int hour, out bool hourExist)
        {
            // When no key matches, FirstOrDefault returns the default pair, with key 0 and a null
            // list, which the check below detects.
            var scheduleResult = schedule.FirstOrDefault(s => s.Key == hour);
            List<Models.Order.ScheduleMinuteModel> list = new();
            if (!scheduleResult.Equals(default(KeyValuePair<int, List<string>>)))
            {
                // Each time string becomes both Time and Description. For example, hour 8 with
                // ["08:00","08:30"] gives two items and hourExist true, while a missing hour gives
                // an empty list and false.
                list = scheduleResult.Value.Select(s => new Models.Order.ScheduleMinuteModel
                {
                    Time = s,
                    Description = s
                }).ToList();
                hourExist = true;
            }
            else 
            {
                hourExist = false;            
            }
            return list;
        }
    }
}

/*
 * Tracks when each cached data set was last refreshed. Entries keyed by UpdateDatesEnum are mapped
 * and written to the repository, and ValidateUpdateDate reports whether an entry exists and is
 * still inside the time span that UpdateDatesDictionary gives for its id. Callers stamp an entry
 * after reloading and delete it to force a reload.
 */
using AutoMapper;
using Base.Infraestructure.Entities;
using Base.Infraestructure.Repositories.Data;
using Common.Base.Dependencies.Mapper;
using Common.Base.Enum;
using Domain.Base.Models.PortalLogin;
using System;

namespace Domain.Base.Services.PortalLogin
{
    public class UpdateDatesService : IUpdateDatesService
    {
        private IUpdateDatesRepository _updateDatesRepository;
        private IMapper _mapper;
        private UpdateDatesDictionary updateDatesDictionary;

        public UpdateDatesService(IUpdateDatesRepository updateDatesRepository, IMapperDependency mapperDependency)
        {
            _updateDatesRepository = updateDatesRepository;
            _mapper = mapperDependency.GetMapper();
            updateDatesDictionary = new UpdateDatesDictionary();
        }

        /// <summary>
        /// Removes the freshness entries of these seven data sets, so each one reads as stale on
        /// its next check.
        /// </summary>
        public void DeleteAll()
        {
            _updateDatesRepository.DeleteForUpdateDate(UpdateDatesEnum.Applications);
            _updateDatesRepository.DeleteForUpdateDate(UpdateDatesEnum.ApplicationInfoCemento);
            _updateDatesRepository.DeleteForUpdateDate(UpdateDatesEnum.ApplicationInfoConcreto);
            _updateDatesRepository.DeleteForUpdateDate(UpdateDatesEnum.AccecValue);
            _updateDatesRepository.DeleteForUpdateDate(UpdateDatesEnum.News);
            _updateDatesRepository.DeleteForUpdateDate(UpdateDatesEnum.USER_EXISTS);
            _updateDatesRepository.DeleteForUpdateDate(UpdateDatesEnum.AccountList);
        }

        public void DeleteForUpdateDate(UpdateDatesEnum id)
        {
            _updateDatesRepository.DeleteForUpdateDate(id);
        }

        public void InsertOrUpdate(UpdateDateModel model)
        {
            var entity = _mapper.Map<UpdateDateEntity>(model);
            _updateDatesRepository.InsertOrUpdate(entity);
        }

        /// <summary>
        /// True only when an entry exists and its Date plus the span for the id is not before
        /// UtcNow. For example, Date 10:00 with a one-hour span is valid at 10:59 and stale at
        /// 11:01.
        /// </summary>
        public bool ValidateUpdateDate(UpdateDatesEnum id)
        {
            bool validated = false;
            var res = _updateDatesRepository.GetForEnumId(id);
            if (res != null)
            {
                validated = true;
                if ((res.Date.Add(updateDatesDictionary.GetTime(id)) < DateTime.UtcNow))
                {
                    validated = false;
                }
            }
            return validated;
        }
    }
}

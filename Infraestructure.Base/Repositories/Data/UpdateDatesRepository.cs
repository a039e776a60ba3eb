/*
 * Keeps one update-date row per UpdateDatesEnum value in the local database, keyed by the enum's
 * integer value.
 */
using Base.Infraestructure.Entities;
using Common.Base.Enum;
using Infraestructure.Base.Repositories.Data;

namespace Base.Infraestructure.Repositories.Data
{
    /// <summary>
    /// Fechas de actualización en la base de datos local.
    /// </summary>
    public class UpdateDatesRepository : IUpdateDatesRepository
    {
        public UpdateDateEntity GetForEnumId(UpdateDatesEnum id)
        {
            // Find returns null when no row has been stored for that enum value.
            return LocalDatabase.For<UpdateDateEntity>().Find<UpdateDateEntity>((int)id);
        }

        public void InsertOrUpdate(UpdateDateEntity entity)
        {
            LocalDatabase.For<UpdateDateEntity>().InsertOrReplace(entity);
        }

        public void DeleteForUpdateDate(UpdateDatesEnum id)
        {
            // Deleting a key that has no row changes nothing.
            LocalDatabase.For<UpdateDateEntity>().Delete<UpdateDateEntity>((int)id);
        }
    }
}

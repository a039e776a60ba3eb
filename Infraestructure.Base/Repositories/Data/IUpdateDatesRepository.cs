using Base.Infraestructure.Entities;
using Common.Base.Enum;

namespace Base.Infraestructure.Repositories.Data
{
    /// <summary>
    /// Fechas de actualización de los datos guardados localmente.
    /// </summary>
    public interface IUpdateDatesRepository
    {
        UpdateDateEntity GetForEnumId(UpdateDatesEnum id);

        void InsertOrUpdate(UpdateDateEntity entity);

        void DeleteForUpdateDate(UpdateDatesEnum id);
    }
}

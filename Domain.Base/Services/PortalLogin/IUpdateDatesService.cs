using Common.Base.Enum;
using Domain.Base.Models.PortalLogin;

namespace Domain.Base.Services.PortalLogin
{
    /// <summary>
    /// Control de vigencia de los datos guardados localmente.
    /// </summary>
    public interface IUpdateDatesService
    {
        void DeleteAll();

        void DeleteForUpdateDate(UpdateDatesEnum id);

        void InsertOrUpdate(UpdateDateModel model);

        bool ValidateUpdateDate(UpdateDatesEnum id);
    }
}

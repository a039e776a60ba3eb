using Base.Infraestructure.Entities;

namespace Base.Infraestructure.Repositories.Data
{
    /// <summary>
    /// Información de las aplicaciones del portal guardada localmente.
    /// </summary>
    public interface IApplicationInfoRepository
    {
        ApplicationInfoEntity GetByPrimaryKey(string applicationId);

        void UpsertApplicationInfo(ApplicationInfoEntity applicationInfo);
    }
}

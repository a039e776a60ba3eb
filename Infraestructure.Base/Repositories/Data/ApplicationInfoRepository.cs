/*
 * Reads and writes ApplicationInfoEntity rows through the shared local SQLite connection, looking
 * them up by their string primary key.
 */
using Base.Infraestructure.Entities;
using Infraestructure.Base.Repositories.Data;

namespace Base.Infraestructure.Repositories.Data
{
    /// <summary>
    /// Información de las aplicaciones en la base de datos local.
    /// </summary>
    public class ApplicationInfoRepository : IApplicationInfoRepository
    {
        public ApplicationInfoEntity GetByPrimaryKey(string applicationId)
        {
            return LocalDatabase.For<ApplicationInfoEntity>().Find<ApplicationInfoEntity>(applicationId);
        }

        public void UpsertApplicationInfo(ApplicationInfoEntity applicationInfo)
        {
            // InsertOrReplace overwrites a row with the same primary key, so repeated upserts keep
            // one row per application.
            LocalDatabase.For<ApplicationInfoEntity>().InsertOrReplace(applicationInfo);
        }
    }
}

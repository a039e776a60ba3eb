/*
 * Declares the local role store: bulk upsert, clearing, and lookups of role rows filtered by
 * application id, NIT, section and enabled state.
 */
using System.Collections.Generic;
using Base.Infraestructure.Entities;

namespace Base.Infraestructure.Repositories.Data
{
    /// <summary>
    /// Roles del usuario guardados en la base de datos local.
    /// </summary>
    public interface IRoleRepository
    {
        List<RoleEntity> GetAll();

        void UpsertList(List<RoleEntity> roles);

        void UpsertListFromAppInfo(List<RoleEntity> roles);

        void DeleteAll();

        List<RoleEntity> GetRolesForAplication(string applicationId);

        /// <summary>
        /// In RoleRepository, each single-role lookup returns the first match or null, and the
        /// Enable variants skip rows whose Enable is false.
        /// </summary>
        RoleEntity GetEnableByApplicationIdAndNit(string applicationId, string nit);

        RoleEntity GetEnableBySectionIdAndApplicationIdAndNit(int sectionId, string applicationId, string nit);

        RoleEntity GetBySectionIdAndApplicationIdAndNit(int sectionId, string applicationId, string nit);
    }
}

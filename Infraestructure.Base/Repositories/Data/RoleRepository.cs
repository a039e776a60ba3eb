/*
 * Stores role rows in the local SQLite database and answers every lookup by loading all rows with
 * GetAll and filtering them in memory with LINQ. String fields are compared through Same, so
 * matches ignore case and treat null as empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Base.Infraestructure.Entities;
using Infraestructure.Base.Repositories.Data;

namespace Base.Infraestructure.Repositories.Data
{
    /// <summary>
    /// Roles del usuario y de las aplicaciones en la base de datos local.
    /// </summary>
    public class RoleRepository : IRoleRepository
    {
        public List<RoleEntity> GetAll()
        {
            return LocalDatabase.For<RoleEntity>().Table<RoleEntity>().ToList();
        }

        public void UpsertList(List<RoleEntity> roles)
        {
            var db = LocalDatabase.For<RoleEntity>();
            // One transaction wraps all the inserts, so an exception part way leaves no partial
            // list; each row with an existing key is replaced.
            db.RunInTransaction(() => roles.ForEach(role => db.InsertOrReplace(role)));
        }

        public void UpsertListFromAppInfo(List<RoleEntity> roles)
        {
            // Stores the list exactly as UpsertList does.
            UpsertList(roles);
        }

        public void DeleteAll()
        {
            LocalDatabase.For<RoleEntity>().DeleteAll<RoleEntity>();
        }

        public List<RoleEntity> GetRolesForAplication(string applicationId)
        {
            return GetAll().Where(role => Same(role.ApplicationId, applicationId)).ToList();
        }

        public RoleEntity GetEnableByApplicationIdAndNit(string applicationId, string nit)
        {
            // FirstOrDefault returns the first matching row in the order the table returns them,
            // or null when none match.
            return GetAll().FirstOrDefault(role => role.Enable && Same(role.ApplicationId, applicationId) && Same(role.Nit, nit));
        }

        public RoleEntity GetEnableBySectionIdAndApplicationIdAndNit(int sectionId, string applicationId, string nit)
        {
            return GetAll().FirstOrDefault(role => role.Enable && role.SectionId == sectionId && Same(role.ApplicationId, applicationId) && Same(role.Nit, nit));
        }

        public RoleEntity GetBySectionIdAndApplicationIdAndNit(int sectionId, string applicationId, string nit)
        {
            return GetAll().FirstOrDefault(role => role.SectionId == sectionId && Same(role.ApplicationId, applicationId) && Same(role.Nit, nit));
        }

        private static bool Same(string a, string b)
        {
            // Null and empty are treated as equal and case is ignored, so "abc" matches "ABC" and
            // null matches "".
            return string.Equals(a ?? string.Empty, b ?? string.Empty, StringComparison.OrdinalIgnoreCase);
        }
    }
}

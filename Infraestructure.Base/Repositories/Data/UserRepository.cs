/*
 * Keeps the session user as a single local row under UserEntity.CurrentUserId, replaced on every
 * save.
 */
using Infraestructure.Base.Entities;

namespace Infraestructure.Base.Repositories.Data
{
    /// <summary>
    /// Usuario de la sesión en la base de datos local.
    /// </summary>
    public class UserRepository : IUserRepository
    {
        public UserEntity GetCurrentUser()
        {
            return LocalDatabase.For<UserEntity>().Find<UserEntity>(UserEntity.CurrentUserId);
        }

        public void UpsertUser(UserEntity user)
        {
            // Forces the fixed key, so saving a different user replaces the previous row; the
            // object passed in is changed.
            user.LocalId = UserEntity.CurrentUserId;
            LocalDatabase.For<UserEntity>().InsertOrReplace(user);
        }

        public void DeleteAll()
        {
            LocalDatabase.For<UserEntity>().DeleteAll<UserEntity>();
        }
    }
}

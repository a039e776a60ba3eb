/*
 * Keeps the session user's profile as a single row in the local database, read and written under
 * the fixed key CurrentProfileId.
 */
using Base.Infraestructure.Entities;
using Infraestructure.Base.Repositories.Data;

namespace Base.Infraestructure.Repositories.Data
{
    /// <summary>
    /// Perfil del usuario de la sesión en la base de datos local.
    /// </summary>
    public class UserProfileRepository : IUserProfileRepository
    {
        public UserProfileEntity GetCurrentUserProfile()
        {
            return LocalDatabase.For<UserProfileEntity>().Find<UserProfileEntity>(UserProfileEntity.CurrentProfileId);
        }

        public void UpsertUserProfile(UserProfileEntity userProfile)
        {
            // Overwriting LocalId makes any profile passed in replace the stored one instead of
            // adding a second row; the caller's object is modified.
            userProfile.LocalId = UserProfileEntity.CurrentProfileId;
            LocalDatabase.For<UserProfileEntity>().InsertOrReplace(userProfile);
        }

        public void DeleteAll()
        {
            LocalDatabase.For<UserProfileEntity>().DeleteAll<UserProfileEntity>();
        }
    }
}

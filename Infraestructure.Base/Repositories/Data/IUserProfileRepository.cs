using Base.Infraestructure.Entities;

namespace Base.Infraestructure.Repositories.Data
{
    /// <summary>
    /// Perfil del usuario guardado localmente.
    /// </summary>
    public interface IUserProfileRepository
    {
        UserProfileEntity GetCurrentUserProfile();

        void UpsertUserProfile(UserProfileEntity userProfile);

        void DeleteAll();
    }
}

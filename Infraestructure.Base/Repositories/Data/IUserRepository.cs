using Infraestructure.Base.Entities;

namespace Infraestructure.Base.Repositories.Data
{
    /// <summary>
    /// Usuario de la sesión guardado localmente.
    /// </summary>
    public interface IUserRepository
    {
        UserEntity GetCurrentUser();

        void UpsertUser(UserEntity user);

        void DeleteAll();
    }
}

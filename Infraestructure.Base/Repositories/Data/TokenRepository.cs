using Common.Base.Dependencies.Preferences;
using Constants.Base;

namespace Base.Infraestructure.Repositories.Data
{
    /// <summary>
    /// Lee los tokens de la sesión que el inicio de sesión guardó en las preferencias.
    /// </summary>
    public class TokenRepository : ITokenRepository
    {
        private readonly IUserPreferencesDependency _userPreferences;

        public TokenRepository(IUserPreferencesDependency userPreferences)
        {
            _userPreferences = userPreferences;
        }

        public string GetTokenLogin() => _userPreferences.GetStoredStringValue(GlobalConfig.TOKEN_LOGIN);

        public string GetTokenConcreto() => _userPreferences.GetStoredStringValue(GlobalConfig.TOKEN_CONCRETO);

        public string GetTokenCemento() => _userPreferences.GetStoredStringValue(GlobalConfig.TOKEN);
    }
}

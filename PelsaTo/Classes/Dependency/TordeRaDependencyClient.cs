using Common.Base.Dependencies.Logout;
using Domain.Base.Services.PortalLogin;
using LibraryShared.Classes.Dependencies;
using Prism.Navigation;

namespace PelsaTo.Classes.Dependency
{
    /// <summary>
    /// Cierra la sesión: borra los datos del usuario y del módulo de concreto y vuelve al inicio de sesión.
    /// </summary>
    public class TordeRaDependencyClient : ITordeRaDependency
    {
        private readonly IUserPortalLoginService _userPortalLoginService;
        private readonly ILogoutDependency _logoutDependency;
        private readonly INavigationService _navigationService;

        public TordeRaDependencyClient(IUserPortalLoginService userPortalLoginService, ILogoutDependency logoutDependency, INavigationService navigationService)
        {
            _userPortalLoginService = userPortalLoginService;
            _logoutDependency = logoutDependency;
            _navigationService = navigationService;
        }

        public async void Logout()
        {
            _userPortalLoginService.LogOut();
            _logoutDependency.DeleteAll();
            await _navigationService.NavigateAsync("/LoginPage");
        }
    }
}

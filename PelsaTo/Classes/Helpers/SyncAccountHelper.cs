/*
 * Checks the session token every five minutes and logs the user out when the check fails, for as
 * long as the Sync_Account_Started preference stays true. StartSyncToken resolves the preference,
 * login and logout services once and captures them in the timer callback; each tick either stops
 * the timer or starts VerifyToken without awaiting it.
 */
using System;
using Common.Base.Dependencies.Preferences;
using Constants.Base;
using Domain.Base.Services.PortalLogin;
using LibraryShared.Classes.Dependencies;
using Prism;
using Prism.Ioc;
using Xamarin.Forms;

namespace PelsaTo.Classes.Helpers
{
    /// <summary>
    /// Verifica periódicamente el token de la sesión y la cierra cuando el portal ya no lo acepta.
    /// </summary>
    public class SyncAccountHelper
    {
        private static readonly TimeSpan Interval = TimeSpan.FromMinutes(5);
        /// <summary>
        /// The flag is static, so repeated calls on any instance start at most one timer. It is
        /// cleared only when the timer stops.
        /// </summary>
        private static bool _running;

        /// <summary>
        /// Arranca la verificación; se detiene cuando Sync_Account_Started deja de estar activo.
        /// </summary>
        public void StartSyncToken()
        {
            if (_running)
                return;
            _running = true;
            var container = PrismApplicationBase.Current.Container;
            var userPreferences = container.Resolve<IUserPreferencesDependency>();
            var userPortalLogin = container.Resolve<IUserPortalLoginService>();
            var tordeRa = container.Resolve<ITordeRaDependency>();

            // Device.StartTimer fires first after one interval, so the first check runs five
            // minutes after starting.
            Device.StartTimer(Interval, () =>
            {
                // Returning false ends the timer. The assignment also clears _running, so a later
                // StartSyncToken call can start a new one.
                if (!userPreferences.GetStoredBoolValue(GlobalConfig.Sync_Account_Started))
                    return _running = false;
                VerifyToken(userPortalLogin, userPreferences, tordeRa);
                return true;
            });
        }

        private static async void VerifyToken(IUserPortalLoginService userPortalLogin, IUserPreferencesDependency userPreferences, ITordeRaDependency tordeRa)
        {
            bool valid;
            try
            {
                valid = await userPortalLogin.VerifyTokenUserMobile();
            }
            catch (Exception)
            {
                // A failed call counts as an invalid token.
                valid = false;
            }
            // The preference is read again after the await because it may have been turned off
            // meanwhile. Storing false before Logout keeps a later failure from logging out again,
            // and the timer stops on its next tick.
            if (!valid && userPreferences.GetStoredBoolValue(GlobalConfig.Sync_Account_Started))
            {
                userPreferences.StoreBoolValue(GlobalConfig.Sync_Account_Started, false);
                tordeRa.Logout();
            }
        }
    }
}

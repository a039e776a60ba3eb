/*
 * Holds shared constants: platform names, update messages shown to users in Spanish, and a tel:
 * URI used to start a phone call on iOS.
 */
namespace Common.Shared.Classes.Resources
{
    public class GlobalConstants
    {
        public const string iOSNameOS = "iOS";
        public const string AndroidNameOS = "Android";

        public const string ConfirmUpdate = "Para poder continuar, debe actualizar la aplicacion";

        #region Messages
        public const string UpdateVersion = "Hay una nueva versión disponible. Por favor, actualizar en Google Play.";
        #endregion

        #region PhoneNumbers

        public const string PhoneNumberiOS = "tel://5550100100";

        #endregion
    }
}

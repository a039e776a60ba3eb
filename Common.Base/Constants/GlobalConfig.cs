namespace Constants.Base
{
    /// <summary>
    /// Llaves de las preferencias del usuario y banderas globales de la aplicación.
    /// </summary>
    public static class GlobalConfig
    {
        #region Preferences keys

        public const string TOKEN = "TOKEN";
        public const string TOKEN_CONCRETO = "TOKEN_CONCRETO";
        public const string TOKEN_LOGIN = "TOKEN_LOGIN";
        public const string CURRENT_NIT = "CURRENT_NIT";
        public const string CURRENT_COMPANYNAME = "CURRENT_COMPANYNAME";
        public const string USER = "USER";
        public const string ROLES = "ROLES";
        public const string ORDER_INFORMATION = "ORDER_INFORMATION";
        public const string LAST_SYNC = "LAST_SYNC";
        public const string dataStrategyId = "dataStrategyId";
        public const string TokenVerified = "TokenVerified";
        public const string IS_NOT_FIRST_LAUNCH = "IS_NOT_FIRST_LAUNCH";
        public const string Sync_Account_Started = "Sync_Account_Started";
        public const string IsCementOption = "IsCementOption";

        #endregion

        #region Surveys

        /// <summary>
        /// Encuesta de experiencia de la toma de pedidos de concreto.
        /// </summary>
        public const string SCHEDULE_CODE_CONCRETO = "CONCRETO_TOMA_PEDIDO";

        #endregion

        #region Flags

        /// <summary>
        /// Valida el certificado del servidor en las llamadas HTTPS.
        /// </summary>
        public static bool ValidateCertificate = true;

        /// <summary>
        /// Registra el siguiente evento de analítica.
        /// </summary>
        public static bool ANALYTICS_REGISTER_NEXT_EVENT = true;

        #endregion
    }
}

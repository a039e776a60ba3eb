namespace Common.Base.Enum
{
    /// <summary>
    /// Datos guardados localmente cuya fecha de actualización se controla.
    /// </summary>
    public enum UpdateDatesEnum
    {
        AccountList = 0,
        Applications = 1,
        ApplicationInfoCemento = 2,
        ApplicationInfoConcreto = 3,
        AccecValue = 4,
        News = 5,
        USER_EXISTS = 6,
        Cemento = 7,
        /// <summary>
        /// Los datos del módulo de concreto se cargan con su lista de proyectos.
        /// </summary>
        Concreto = AccountList
    }
}

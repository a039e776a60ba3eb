namespace Common.Base.Enum
{
    /// <summary>
    /// Secciones de la aplicación a las que da acceso un rol (SectionId del rol).
    /// </summary>
    public enum AppSectionsEnum
    {
        /// <summary>
        /// Acceso a la toma de pedidos.
        /// </summary>
        HasAccess = 1,

        /// <summary>
        /// Acceso a mis consultas (estado de cartera).
        /// </summary>
        MyQueries = 2
    }
}

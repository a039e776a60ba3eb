namespace Common.Base.Enum
{
    /// <summary>
    /// Roles que se pueden solicitar desde la aplicación.
    /// </summary>
    public enum RolesEnum
    {
        CONCRETE = 1,
        CEMENT = 2,
        PedidosororgconcretoHabilitado = 3
    }
}

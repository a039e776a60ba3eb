namespace LibraryShared.Enums
{
    /// <summary>
    /// Sección del menú desde la que se registra la navegación del cliente.
    /// </summary>
    public enum MasterPageEnum
    {
        /// <summary>Consultas del módulo de concreto.</summary>
        C,
        Content,
        OrderConcrete
    }
}

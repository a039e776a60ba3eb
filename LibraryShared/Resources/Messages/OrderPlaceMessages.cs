namespace LibraryShared.Resources.Messages
{
    /// <summary>
    /// Textos de validación al hacer un pedido.
    /// </summary>
    public static class OrderPlaceMessages
    {
        /// <summary>
        /// Cantidad por debajo del mínimo que se acepta en un pedido.
        /// </summary>
        public static string REQUIRED_MIN_QUANTITY => "La cantidad mínima es de 2 m³.";
    }
}

namespace PelsaTo
{
    /// <summary>
    /// Ajustes del ambiente de la aplicación.
    /// </summary>
    public static class Universal
    {
        /// <summary>
        /// Indica si se usa el almacenamiento de producción.
        /// </summary>
        public static bool ProduccionStorage { get; set; }
    }
}

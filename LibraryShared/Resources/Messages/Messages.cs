namespace LibraryShared.Resources.Messages
{
    /// <summary>
    /// Textos de las pantallas compartidas.
    /// </summary>
    public static class Messages
    {
        /// <summary>
        /// Subtítulo de la pantalla de permisos por aplicación.
        /// </summary>
        public static string PER_Subtitle => "Activa los permisos que deseas solicitar para cada NIT y presiona SOLICITAR.";
    }
}

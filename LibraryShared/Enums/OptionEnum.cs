namespace LibraryShared.Enums
{
    /// <summary>
    /// Tipo de una opción de entrega ofrecida para un pedido.
    /// </summary>
    public enum OptionEnum
    {
        Agile = 1,
        Flexible = 2,
        Recommended = 3,
        TuOpcion = 4,
        Manual = 5,
        EnPlanta = 6
    }
}

namespace Common.Base.Enum.Alerts
{
    /// <summary>
    /// Tipos de modal de una alerta general (ModalTypeID). Son constantes enteras porque se
    /// comparan directamente con el valor entero que envía el servicio.
    /// </summary>
    public static class ModalTypeAlert
    {
        public const int OnlyImage = 1;
        public const int FullModalTopImage = 2;
        public const int SmallModalTopImage = 3;
        public const int OnlyText = 4;
    }
}

namespace Common.Base.Enum.Alerts
{
    /// <summary>
    /// Sección de la aplicación para la que se consultan las alertas generales (SectionID).
    /// </summary>
    public enum AlertSectionEnum
    {
        OrderConcrete = 1,
        OrderCement = 2
    }
}

namespace Common.Concreto.Enum
{
    /// <summary>
    /// Color con el que se muestra una opción alternativa de entrega.
    /// </summary>
    public enum AlternativeOptionColor
    {
        Green = 1,
        Orange = 2,
        Red = 3
    }
}

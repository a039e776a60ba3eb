namespace Common.Base.Enum.Util
{
    /// <summary>
    /// Sistema operativo del dispositivo.
    /// </summary>
    public enum OSEnum
    {
        iOS,
        Android
    }
}

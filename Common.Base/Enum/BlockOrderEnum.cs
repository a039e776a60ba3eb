namespace Common.Base.Enum
{
    /// <summary>
    /// Estado de bloqueo de un pedido mientras se modifica.
    /// </summary>
    public enum BlockOrderEnum
    {
        Unlocked = 0,
        Locked = 1
    }
}

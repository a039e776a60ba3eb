namespace Common.Base.Enum
{
    /// <summary>
    /// Estado de validación del correo del usuario.
    /// </summary>
    public enum ValidateEmailEstateEnum
    {
        NotValidated = 0,
        Validated = 1,
        Pending = 2
    }
}

namespace Common.Base.Enum
{
    /// <summary>
    /// Tipo de negocio del usuario registrado.
    /// </summary>
    public enum TipoNegocioEnum
    {
        NoDefinido = 0,
        Constructora = 1,
        Distribuidor = 2,
        PersonaNatural = 3
    }
}

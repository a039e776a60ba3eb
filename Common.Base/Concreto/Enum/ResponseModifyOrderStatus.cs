namespace Common.Concreto.Enum
{
    /// <summary>
    /// Estado de la respuesta al cancelar o confirmar un pedido: el servicio envía OrderStatus
    /// como texto con el valor numérico ("1" es éxito).
    /// </summary>
    public enum ResponseModifyOrderStatus
    {
        Success = 1,
        Error = 2
    }
}

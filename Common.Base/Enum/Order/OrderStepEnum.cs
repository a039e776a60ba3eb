namespace Common.Base.Enum.Order
{
    /// <summary>
    /// Pasos del flujo de toma y modificación de pedidos.
    /// </summary>
    public enum OrderStepEnum
    {
        SelectProduct = 1,
        OrderInformation = 2,
        SelectDate = 3,
        ConfirmOrder = 4,
        CompletedOrder = 5
    }
}

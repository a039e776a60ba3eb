namespace Common.Base.Enum.Order
{
    /// <summary>
    /// Origen de la búsqueda de productos del pedido.
    /// </summary>
    public enum TypeProductSearchEnum
    {
        Account = 1,
        PurchaseOrder = 2
    }
}

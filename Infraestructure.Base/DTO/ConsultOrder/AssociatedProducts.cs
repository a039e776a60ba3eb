namespace Base.Infraestructure.DTO.ConsultOrder
{
    /// <summary>
    /// Producto asociado a un pedido consultado.
    /// </summary>
    public class AssociatedProducts
    {
        public string ProductCode { get; set; }

        public string ProductDescription { get; set; }

        public string Quantity { get; set; }
    }
}

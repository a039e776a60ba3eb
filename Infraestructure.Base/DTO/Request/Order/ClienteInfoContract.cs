namespace Base.Infraestructure.DTO.Request.Order
{
    /// <summary>
    /// Datos de contacto del cliente que recibe el pedido (obras residenciales).
    /// </summary>
    public class ClienteInfoContract
    {
        public string Name { get; set; }

        public string DocumentNumber { get; set; }

        public string Phone { get; set; }

        public string Email { get; set; }

        public string Address { get; set; }
    }
}

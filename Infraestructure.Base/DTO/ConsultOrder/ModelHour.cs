namespace Base.Infraestructure.DTO.ConsultOrder
{
    /// <summary>
    /// Hora de entrega de un pedido, separada en hora y minutos.
    /// </summary>
    public class ModelHour
    {
        public string Hour { get; set; }

        public string Minutes { get; set; }
    }
}

namespace Domain.Concreto.Models.Order.Festive
{
    /// <summary>
    /// Es el request necesario para la llamada del
    /// servicio que lista los festivos y horarios disponibles
    /// </summary>
    public class RequestSegmentacionModel
    {
        /// <summary>
        /// City of the request.
        /// </summary>
        public string City { get; set; }

        /// <summary>
        /// Es el código del cliente, es de donde
        /// se obtiene el festivo y el segmento
        /// </summary>
        public string ClientCode { get; set; }

        /// <summary>
        /// Es la fecha del cliente, se obtiene con
        /// el método servicioObtenerFecha.getCurrentDate
        /// </summary>
        public string CurrentClientDate { get; set; }

        /// <summary>
        /// Es el objeto que dice la fecha máxima de la segmentación
        /// y los días festivos
        /// </summary>
        public RequestFutureDaysModel FutureDays { get; set; }

        /// <summary>
        /// Es el código del proyecto al que se le desea
        /// mostrar los horarios
        /// </summary>
        public string JobCode { get; set; }

        /// <summary>
        /// Es el código del producto que se escoge desde el
        /// catálogo de productos
        /// </summary>
        public string ProductCode { get; set; }

        /// <summary>
        /// Es el check del tipo de entrega. Si es true es por pump(concretera)
        /// si es false es TruckMixer(Mixer)
        /// </summary>
        public bool PumpCheck { get; set; }

        /// <summary>
        /// Es código del uso que se escoge desde el listado de uso
        /// </summary>
        public string UsageCode { get; set; }

        /// <summary>
        /// Es la zona del proyecto al que se le desea mostrar los horarios
        /// </summary>
        public string Zone { get; set; }
    }
}

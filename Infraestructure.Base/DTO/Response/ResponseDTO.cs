namespace Infraestructure.Base.DTO.Response
{
    /// <summary>
    /// Sobre común de las respuestas de los servicios web: cabecera con código y mensaje, y los
    /// datos de la respuesta.
    /// </summary>
    public class ResponseDTO<T>
    {
        public ResponseHeaderDTO Header { get; set; }

        public T Data { get; set; }

        public string Message { get; set; }

        /// <summary>
        /// Total de registros de la consulta cuando la respuesta viene paginada.
        /// </summary>
        public int Count { get; set; }
    }
}

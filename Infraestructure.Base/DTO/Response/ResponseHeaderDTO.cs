namespace Infraestructure.Base.DTO.Response
{
    /// <summary>
    /// Cabecera de una respuesta de servicio web: 200 es éxito.
    /// </summary>
    public class ResponseHeaderDTO
    {
        public int Code { get; set; }

        public string Message { get; set; }
    }
}

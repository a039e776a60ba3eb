namespace Base.Infraestructure.DTO.Application
{
    /// <summary>
    /// Consulta de un NIT antes de solicitar acceso a él.
    /// </summary>
    public class VerifyNitRequestDTO
    {
        public string Nit { get; set; }
    }
}

namespace Base.Infraestructure.DTO.Application
{
    /// <summary>
    /// Empresa encontrada para el NIT consultado.
    /// </summary>
    public class VerifyNitResponseDTO
    {
        public string Nit { get; set; }

        public string CompanyName { get; set; }
    }
}

namespace Base.Infraestructure.DTO.User
{
    /// <summary>
    /// Consulta de si un correo ya está registrado en el portal.
    /// </summary>
    public class VerifyUserRequestDTO
    {
        public string Email { get; set; }
    }
}

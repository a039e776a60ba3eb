namespace Infraestructure.Base.DTO.Response
{
    /// <summary>
    /// Resultado de validar los datos de un usuario en el portal.
    /// </summary>
    public class ValidateUserDataDTO
    {
        public string Email { get; set; }

        public bool UserExists { get; set; }

        public bool HasRoles { get; set; }

        public string Message { get; set; }
    }
}

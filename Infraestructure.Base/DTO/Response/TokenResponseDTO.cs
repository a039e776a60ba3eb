namespace Infraestructure.Base.DTO.Response
{
    /// <summary>
    /// Token entregado por el servicio de autenticación.
    /// </summary>
    public class TokenResponseDTO
    {
        public string AccessToken { get; set; }

        public string TokenType { get; set; }

        public string ExpiresIn { get; set; }

        public string RoleList { get; set; }

        public string Code { get; set; }
    }
}

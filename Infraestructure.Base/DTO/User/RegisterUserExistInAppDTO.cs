namespace Base.Infraestructure.DTO.User
{
    /// <summary>
    /// Registro en la aplicación de un usuario que ya existe en el portal.
    /// </summary>
    public class RegisterUserExistInAppDTO
    {
        public string Email { get; set; }

        public string Password { get; set; }

        public string ConfirmPassword { get; set; }

        public int CityId { get; set; }

        public bool TermsAndConditions { get; set; }
    }
}

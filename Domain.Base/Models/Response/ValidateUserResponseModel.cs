namespace Domain.Base.Models.Response
{
    /// <summary>
    /// Result of validating a user's data in the portal.
    /// </summary>
    public class ValidateUserResponseModel
    {
        public string Email { get; set; }

        public bool UserExists { get; set; }

        public bool HasRoles { get; set; }

        public string Message { get; set; }
    }
}

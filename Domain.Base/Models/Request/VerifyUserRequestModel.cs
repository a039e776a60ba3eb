namespace Domain.Base.Models.Request
{
    /// <summary>
    /// Asks whether an email is already registered in the portal.
    /// </summary>
    public class VerifyUserRequestModel
    {
        public string Email { get; set; }
    }
}

/*
 * Holds registration input: an email, a password with its confirmation, a city id and a
 * terms-acceptance flag.
 */
using Common.Base.Enum;

namespace Domain.Base.Models.User
{
    public class RegisterUserExistInAppModel
    {
        public string Email { get; set; }
        public string Password { get; set; }
        public string ConfirmPassword { get; set; }
        public int CityId { get; set; }
        public bool TermsAndConditions { get; set; }
    }
}

/*
 * Declares events for a validation error and for showing request-role, register, register-existing
 * and login; the class holds no other members.
 */
using Domain.Base.Models;
using Domain.Base.Models.PortalLogin;

namespace Domain.Base.Services.PortalLogin
{
    public class VerifyUserService : IVerifyUserService
    {
        public event ValidationHandler OnValidationError;
        public event ShowRequestRoleHandler OnShowRequestRole;
        public event ShowRegisterHandler OnShowRegister;
        public event ShowRegisterExistingHandler OnShowRegisterExisting;
        public event ShowLoginHandler OnShowLogin;
    }
}

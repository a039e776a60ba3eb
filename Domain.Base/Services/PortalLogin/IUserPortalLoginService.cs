/*
 * Declares the portal session: sign-out, token check, user info and roles, applications, the
 * companies and roles for each application, and NIT access requests. Validation messages and the
 * request to show the main view arrive through its two events.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Domain.Base.Models;
using Domain.Base.Models.PortalLogin;

namespace Domain.Base.Services.PortalLogin
{
    /// <summary>
    /// Sesión del usuario del portal.
    /// </summary>
    public interface IUserPortalLoginService
    {
        event ValidationHandler OnValidation;

        event EventHandler GotoMain;

        void LogOut();

        Task<bool> VerifyTokenUserMobile();

        Task<UserModel> GetUserInfoAsync();

        Task<UserModel> GetUserInfo(string userContext);

        UserModel GetUser();

        List<RoleModel> GetAllRoles();

        Task<List<ApplicationInfoModel>> GetApplications();

        Task<List<CompanyRolesApplicationModel>> GetNitsRolesAllApps();

        void ClearConsultedRoles();

        /// <summary>
        /// Each entry names an application, a user name and the roles requested for nitRequested.
        /// </summary>
        Task RequestNitAccesWithUserNameAllApps(string nitRequested, List<RequestNitAccesWithUserNameModel> data);
    }
}

/*
 * Declares the portal application lookups: the information for the cement and concrete
 * applications, NIT verification, and enabled-role checks by application id and section id.
 */
using System.Threading.Tasks;
using Domain.Base.Models.PortalLogin;

namespace Domain.Base.Services.PortalLogin
{
    /// <summary>
    /// Aplicaciones del portal y roles habilitados del usuario.
    /// </summary>
    public interface IApplicationService
    {
        /// <summary>
        /// Raised with a message for the user to see.
        /// </summary>
        event ValidationHandler OnValidation;

        Task<ApplicationInfoModel> GetApplicationCementoInfoAsync();

        Task<ApplicationInfoModel> GetApplicationConcretoInfoAsync();

        Task<VerifyNitModel> VerifyNitAsync(string nit);

        RoleModel GetEnableRoleByAndApplicationId(string applicationId);

        RoleModel GetEnableRoleBySectionIdAndApplicationId(int sectionId, string applicationId);

        bool IsRoleEnabledBySectionIdAndApplicationId(int sectionId, string applicationId);
    }
}

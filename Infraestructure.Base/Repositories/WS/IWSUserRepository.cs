/*
 * Declares the user web calls implemented by WSUserRepository; each is asynchronous and returns
 * the deserialized reply, using either the token passed in or the stored login token.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Base.Infraestructure.DTO.Application;
using Base.Infraestructure.DTO.Response;
using Infraestructure.Base.DTO.Application;
using Infraestructure.Base.DTO.Response;
using Infraestructure.Base.DTO.User;

namespace Infraestructure.Base.Repositories.WS
{
    /// <summary>
    /// Servicios web del usuario del portal: información, token, aplicaciones y permisos.
    /// </summary>
    public interface IWSUserRepository
    {
        Task<UserInfoResponseDTO> GetUserInfoAsync(string token);

        Task<bool> VerifyTokenUserMobile(string token);

        Task<List<ApplicationInfoDTO>> GetApplications(string token);

        Task<ResponseDTO<List<CompanyRolesApplicationDTO>>> GetNitsRolesAllApps(string token);

        /// <summary>
        /// Unlike the other members it takes no token, because the implementation sends the stored
        /// login token.
        /// </summary>
        Task<ResponseDTO<string>> RequestNitAccesWithUserNameAllApps(string nit, List<RequestRoleForAppUserDTO> roles);
    }
}

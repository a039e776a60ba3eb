/*
 * Carries the signed-in user as the user info service returns it: identity, contact, location,
 * profile and two role lists.
 */
using System.Collections.Generic;
using Domain.Base.Models.PortalLogin;
using Domain.Base.Models.User;

namespace Domain.Base.Models.Response
{
    /// <summary>
    /// The signed-in user with profile and roles, as returned by the user info service.
    /// </summary>
    public class UserInfoResponseModel
    {
        /// <summary>
        /// The numeric Id and the text UserId below are separate identifiers.
        /// </summary>
        public int Id { get; set; }

        public string UserId { get; set; }

        public string Email { get; set; }

        public string Name { get; set; }

        public string LastName { get; set; }

        public string Phone { get; set; }

        public string Nit { get; set; }

        public string DocumentNumber { get; set; }

        public int CityId { get; set; }

        public string Zone { get; set; }

        public string CityName { get; set; }

        public UserProfileModel UserProfile { get; set; }

        /// <summary>
        /// Each RoleModel names its application and the company (Nit, CompanyName) the role is held
        /// for. The list is null unless the response fills it.
        /// </summary>
        public List<RoleModel> RolesList { get; set; }

        /// <summary>
        /// A second list of the same RoleModel type, kept apart from RolesList.
        /// </summary>
        public List<RoleModel> RolesListMultiNit { get; set; }
    }
}

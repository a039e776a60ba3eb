/*
 * Carries a permission request for a user name: the roles asked for, plus flags for terms
 * acceptance and additional permission.
 */
using Common.Base.Enum;
using Domain.Base.Models.PortalLogin;
using System.Collections.Generic;

namespace Domain.Base.Models.User
{
    public class PermissionRequestModel
    {
        public string UserName { get; set; }
        public List<RoleModel> RolesList { get; set; }
        public bool TermsAndConditions { get; set; }
        public bool AdditionalPermission { get; set; }
    }
}

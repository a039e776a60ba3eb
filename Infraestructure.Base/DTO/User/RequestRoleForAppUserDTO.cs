using System;

namespace Infraestructure.Base.DTO.User
{
    /// <summary>
    /// Un rol solicitado para el usuario en una aplicación.
    /// </summary>
    public class RequestRoleForAppUserDTO
    {
        public string ApplicationId { get; set; }

        public int RoleApplicationId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public bool General { get; set; }

        public string SiteTitle { get; set; }

        public DateTime CreationDate { get; set; }

        public DateTime ModificationDate { get; set; }
    }
}

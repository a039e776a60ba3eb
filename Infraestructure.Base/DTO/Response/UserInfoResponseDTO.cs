using System.Collections.Generic;
using Base.Infraestructure.DTO.User;
using Infraestructure.Base.DTO.Response.ApplicationInfo;

namespace Base.Infraestructure.DTO.Response
{
    /// <summary>
    /// Usuario de la sesión con su perfil y sus roles. RolesList trae los roles del NIT principal
    /// y RolesListMultiNit los de las demás empresas; ambas listas empiezan vacías para que se
    /// puedan unir aunque el servicio no envíe una de ellas.
    /// </summary>
    public class UserInfoResponseDTO
    {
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

        public UserProfileDTO UserProfile { get; set; }

        public List<RoleDTO> RolesList { get; set; } = new List<RoleDTO>();

        public List<RoleDTO> RolesListMultiNit { get; set; } = new List<RoleDTO>();
    }
}

/*
 * Plain user data with no behavior. UserInfoResponseDTO carries the same fields and adds the role
 * lists.
 */
namespace Base.Infraestructure.DTO.User
{
    /// <summary>
    /// Datos del usuario del portal.
    /// </summary>
    public class UserDTO
    {
        public int Id { get; set; }

        public string UserId { get; set; }

        public string Email { get; set; }

        public string Name { get; set; }

        public string LastName { get; set; }

        public string Phone { get; set; }

        public string Nit { get; set; }

        public string DocumentNumber { get; set; }

        /// <summary>
        /// CityId is an int, so a missing city becomes 0.
        /// </summary>
        public int CityId { get; set; }

        public string Zone { get; set; }

        public string CityName { get; set; }

        /// <summary>
        /// The profile is null until assigned.
        /// </summary>
        public UserProfileDTO UserProfile { get; set; }
    }
}

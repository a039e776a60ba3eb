/*
 * The signed-in user as fetched from the web service and cached in the local repository, with the
 * profile nested in UserProfile.
 */
using Domain.Base.Models.User;

namespace Domain.Base.Models
{
    public class UserModel
    {
        public int Id { get; set; }

        public string UserId { get; set; }

        public string Email { get; set; }

        public string Name { get; set; }

        public string LastName { get; set; }

        public string Phone { get; set; }

        /// <summary>
        /// GetUser replaces this with the stored CURRENT_NIT preference whenever that preference is
        /// not empty.
        /// </summary>
        public string Nit { get; set; }

        public string DocumentNumber { get; set; }

        public int CityId { get; set; }

        public string Zone { get; set; }

        public string CityName { get; set; }

        public UserProfileModel UserProfile { get; set; }
    }
}

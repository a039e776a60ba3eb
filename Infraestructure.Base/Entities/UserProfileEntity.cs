/*
 * Holds the session user's profile as a single SQLite row in the UserProfile table: boolean flags,
 * the email validation state, the business type and two names.
 */
using Common.Base.Enum;
using SQLite;

namespace Base.Infraestructure.Entities
{
    /// <summary>
    /// Perfil del usuario de la sesión. Como el usuario, es una sola fila (LocalId = 1).
    /// </summary>
    [Table("UserProfile")]
    public class UserProfileEntity
    {
        /// <summary>
        /// UserProfileRepository writes this value into LocalId before every upsert and reads by
        /// it, so the table keeps one row.
        /// </summary>
        public const int CurrentProfileId = 1;

        [PrimaryKey]
        public int LocalId { get; set; } = CurrentProfileId;

        public ValidateEmailEstateEnum ValidateState { get; set; }

        public bool HasConcreto { get; set; }

        public bool HasCemento { get; set; }

        public bool HasFacturacion { get; set; }

        public bool HasOldAppSac { get; set; }

        public bool HasLogLoginCementoApp { get; set; }

        public bool HasLogLoginConcretoApp { get; set; }

        public TipoNegocioEnum BusinessType { get; set; }

        public string NameOfUser { get; set; }

        public string CompanyName { get; set; }
    }
}

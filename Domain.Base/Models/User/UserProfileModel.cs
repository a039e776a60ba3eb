/*
 * Profile of the current user: an email-validation state, boolean access flags, a business type,
 * and the user and company names for display.
 */
using Common.Base.Enum;

namespace Domain.Base.Models.User
{
    public class UserProfileModel
    {
        public ValidateEmailEstateEnum ValidateState { get; set; }

        // Roles del usuario para saber a que secciones debe ver
        public bool HasConcreto { get; set; }

        public bool HasCemento { get; set; }

        public bool HasFacturacion { get; set; }

        public bool HasOldAppSac { get; set; }

        public bool HasLogLoginCementoApp { get; set; }

        public bool HasLogLoginConcretoApp { get; set; }

        public TipoNegocioEnum BusinessType { get; set; }

        public string NameOfUser { get; set; }
        /// <summary>
        /// GetCurrentUserProfile fills this from the CURRENT_COMPANYNAME preference, not from the
        /// stored profile entity.
        /// </summary>
        public string CompanyName { get; set; }
    }
}

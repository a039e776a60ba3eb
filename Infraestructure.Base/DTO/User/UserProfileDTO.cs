using Common.Base.Enum;

namespace Base.Infraestructure.DTO.User
{
    /// <summary>
    /// Perfil del usuario: módulos a los que tiene acceso, tipo de negocio y estado del correo.
    /// </summary>
    public class UserProfileDTO
    {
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

using SQLite;

namespace Base.Infraestructure.Entities
{
    /// <summary>
    /// Información de una aplicación del portal, una fila por aplicación. Sus roles se guardan
    /// aparte (RoleEntity) y sus términos también (TermsEntity).
    /// </summary>
    [Table("ApplicationInfo")]
    public class ApplicationInfoEntity
    {
        [PrimaryKey]
        public string ApplicationIdentifier { get; set; }

        public string Name { get; set; }

        public string TermsAndConditions { get; set; }

        public string URL { get; set; }
    }
}

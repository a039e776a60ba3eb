using SQLite;

namespace Base.Infraestructure.Entities
{
    /// <summary>
    /// Términos y condiciones de una aplicación, una fila por aplicación.
    /// </summary>
    [Table("Terms")]
    public class TermsEntity
    {
        [PrimaryKey]
        public string ApplicationId { get; set; }

        public string Description { get; set; }
    }
}

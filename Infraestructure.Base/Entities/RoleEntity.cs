using SQLite;

namespace Base.Infraestructure.Entities
{
    /// <summary>
    /// Rol del usuario (o del catálogo de una aplicación) guardado localmente. Un rol se
    /// identifica por aplicación, NIT y RoleId: Key se calcula con esos tres valores (sin
    /// distinguir mayúsculas), así que guardar de nuevo el mismo rol para la misma empresa
    /// reemplaza la fila, y el mismo rol en otra empresa es otra fila. Un rol del catálogo de la
    /// aplicación (sin NIT) tiene su propia fila.
    /// </summary>
    [Table("Role")]
    public class RoleEntity
    {
        [PrimaryKey]
        public string Key
        {
            get => BuildKey(ApplicationId, Nit, RoleId);
            // Se recalcula siempre de las columnas; el valor leído de la base se descarta.
            set { }
        }

        public int RoleId { get; set; }

        public string Name { get; set; }

        public bool General { get; set; }

        public bool Enable { get; set; }

        [Indexed]
        public string ApplicationId { get; set; }

        public string ApplicationName { get; set; }

        public int? SectionId { get; set; }

        public int? Order { get; set; }

        [Indexed]
        public string Nit { get; set; }

        public string CompanyName { get; set; }

        /// <summary>
        /// Llave de un rol: "APLICACION|NIT|ROL", en mayúsculas y con texto vacío para un valor
        /// nulo.
        /// </summary>
        public static string BuildKey(string applicationId, string nit, int roleId)
        {
            return $"{(applicationId ?? string.Empty).ToUpperInvariant()}|{(nit ?? string.Empty).ToUpperInvariant()}|{roleId}";
        }
    }
}

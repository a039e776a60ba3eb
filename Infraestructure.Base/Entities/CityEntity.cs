using SQLite;

namespace Base.Infraestructure.Entities
{
    /// <summary>
    /// Ciudad guardada localmente, una fila por CityId.
    /// </summary>
    [Table("City")]
    public class CityEntity
    {
        [PrimaryKey]
        public int CityId { get; set; }

        public string Name { get; set; }

        public string Department { get; set; }
    }
}

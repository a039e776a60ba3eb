using SQLite;

namespace Infraestructure.Base.Entities
{
    /// <summary>
    /// Usuario de la sesión guardado localmente. La tabla guarda una sola fila: LocalId vale
    /// siempre 1, así que guardar otro usuario reemplaza al anterior.
    /// </summary>
    [Table("User")]
    public class UserEntity
    {
        public const int CurrentUserId = 1;

        [PrimaryKey]
        public int LocalId { get; set; } = CurrentUserId;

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
    }
}

using System;
using SQLite;

namespace Base.Infraestructure.Entities
{
    /// <summary>
    /// Fecha (UTC) en que se actualizó por última vez un conjunto de datos guardados. UpdateDate
    /// es el valor entero de UpdateDatesEnum y es la llave: hay una fila por conjunto.
    /// </summary>
    [Table("UpdateDate")]
    public class UpdateDateEntity
    {
        [PrimaryKey]
        public int UpdateDate { get; set; }

        public DateTime Date { get; set; }
    }
}

using System.Collections.Generic;
using System.Linq;

namespace LibraryShared.Classes.Helpers
{
    /// <summary>
    /// Compara dos objetos del mismo tipo propiedad por propiedad.
    /// </summary>
    public static class ObjectsComparerHelper
    {
        /// <summary>
        /// Nombres de las propiedades públicas cuyo valor difiere entre los dos objetos.
        /// </summary>
        public static IEnumerable<string> CompareObjectsSameType<T>(T first, T second)
        {
            return typeof(T).GetProperties()
                .Where(property => property.CanRead && property.GetIndexParameters().Length == 0)
                .Where(property => !Equals(property.GetValue(first), property.GetValue(second)))
                .Select(property => property.Name)
                .ToList();
        }
    }
}

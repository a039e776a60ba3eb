using System;
using System.Collections.Generic;
using System.IO;
using SQLite;
using Xamarin.Essentials;

namespace Infraestructure.Base.Repositories.Data
{
    /// <summary>
    /// Conexión a la base de datos SQLite local, en la carpeta de datos de la aplicación.
    /// </summary>
    public class LocalDatabase
    {
        public const string FileName = "pelsato.db3";

        private static readonly object _lock = new object();
        private static SQLiteConnection _connection;
        private static string _path;
        private static readonly HashSet<Type> _tables = new HashSet<Type>();

        /// <summary>
        /// Conexión abierta con la tabla de la entidad creada.
        /// </summary>
        public static SQLiteConnection For<TEntity>() where TEntity : new()
        {
            lock (_lock)
            {
                var path = Path.Combine(FileSystem.AppDataDirectory, FileName);
                if (_connection == null || _path != path)
                {
                    _connection?.Close();
                    _connection = new SQLiteConnection(path);
                    _path = path;
                    _tables.Clear();
                }
                // The table is created once per connection, not on every repository call.
                if (_tables.Add(typeof(TEntity)))
                {
                    _connection.CreateTable<TEntity>();
                }
                return _connection;
            }
        }
    }
}

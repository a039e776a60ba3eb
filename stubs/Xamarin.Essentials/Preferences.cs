// Stand-in for the Xamarin.Essentials package (its netstandard build throws on every device call): only the members PelsaTo uses.
using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Xamarin.Essentials
{
    /// <summary>
    /// Key/value settings kept as JSON in preferences.json inside
    /// <see cref="FileSystem.AppDataDirectory"/>. The file is read again whenever that folder
    /// changes, and written on every Set.
    /// </summary>
    public static class Preferences
    {
        private const string FileName = "preferences.json";

        private static readonly object _lock = new object();
        private static string _loadedDirectory;
        private static JObject _values;

        /// <summary>
        /// The stored bool, or <paramref name="defaultValue"/> when the key holds no bool.
        /// </summary>
        public static bool Get(string key, bool defaultValue)
        {
            lock (_lock)
            {
                var token = Values()[key];
                return token != null && token.Type == JTokenType.Boolean ? token.Value<bool>() : defaultValue;
            }
        }

        /// <summary>
        /// The stored string, or <paramref name="defaultValue"/> when the key holds no string.
        /// </summary>
        public static string Get(string key, string defaultValue)
        {
            lock (_lock)
            {
                var token = Values()[key];
                return token != null && token.Type == JTokenType.String ? token.Value<string>() : defaultValue;
            }
        }

        /// <summary>
        /// Stores a bool and writes the file.
        /// </summary>
        public static void Set(string key, bool value)
        {
            lock (_lock)
            {
                Values()[key] = value;
                Save();
            }
        }

        /// <summary>
        /// Stores a string and writes the file; null removes the key.
        /// </summary>
        public static void Set(string key, string value)
        {
            lock (_lock)
            {
                var values = Values();
                if (value == null)
                {
                    values.Remove(key);
                }
                else
                {
                    values[key] = value;
                }

                Save();
            }
        }

        /// <summary>
        /// The values of the current folder's file, loaded when the folder differs from the last
        /// one read. Call under the lock.
        /// </summary>
        private static JObject Values()
        {
            var directory = FileSystem.AppDataDirectory;
            if (_values == null || !string.Equals(directory, _loadedDirectory, StringComparison.Ordinal))
            {
                _values = Load(Path.Combine(directory, FileName));
                _loadedDirectory = directory;
            }

            return _values;
        }

        /// <summary>
        /// Reads the file; a missing, empty or unreadable file gives no values.
        /// </summary>
        private static JObject Load(string path)
        {
            if (!File.Exists(path))
            {
                return new JObject();
            }

            try
            {
                return JToken.Parse(File.ReadAllText(path)) as JObject ?? new JObject();
            }
            catch (JsonException)
            {
                return new JObject();
            }
        }

        /// <summary>
        /// Writes the loaded values to the folder they were read from. Call under the lock.
        /// </summary>
        private static void Save()
        {
            File.WriteAllText(Path.Combine(_loadedDirectory, FileName), _values.ToString(Formatting.Indented));
        }
    }
}

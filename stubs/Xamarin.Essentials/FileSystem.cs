// Stand-in for the Xamarin.Essentials package (its netstandard build throws on every device call): only the members PelsaTo uses.
using System;
using System.IO;

namespace Xamarin.Essentials
{
    /// <summary>
    /// Where the app keeps its own files.
    /// </summary>
    public static class FileSystem
    {
        /// <summary>
        /// Environment variable that names the app data folder when none was set in code.
        /// </summary>
        private const string DataDirVariable = "PELSATO_DATA_DIR";

        private static volatile string _appDataDirectory;

        /// <summary>
        /// The app data folder, created on read: the value set here, else the folder named by
        /// PELSATO_DATA_DIR, else "PelsaTo" under the user's local application data. Setting
        /// null goes back to those defaults.
        /// </summary>
        public static string AppDataDirectory
        {
            get
            {
                var directory = _appDataDirectory;
                if (string.IsNullOrEmpty(directory))
                {
                    directory = Environment.GetEnvironmentVariable(DataDirVariable);
                }

                if (string.IsNullOrEmpty(directory))
                {
                    directory = Path.Combine(
                        Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                        "PelsaTo");
                }

                Directory.CreateDirectory(directory);
                return directory;
            }
            set => _appDataDirectory = value;
        }
    }
}

// The phone's file saving: downloaded files go to the app's Documents folder, and "opening" one
// says where it is (on the console and in the phone's log), as a phone would hand it to a viewer.
using System.IO;
using LibraryShared.Classes.Dependencies;
using Xamarin.Essentials;

namespace DeviceStandIn
{
    /// <summary>Saves files under the app data folder's Documents and reports their path.</summary>
    internal sealed class FileService : IFileService
    {
        public string GetDocumentsPath()
        {
            return Path.Combine(FileSystem.AppDataDirectory, "Documents");
        }

        public void SaveAndOpenFile(MemoryStream stream, string fileName)
        {
            string folder = GetDocumentsPath();
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, Path.GetFileName(string.IsNullOrWhiteSpace(fileName) ? "tempFile" : fileName));
            File.WriteAllBytes(path, stream.ToArray());
            Phone.RecordOnCurrent($"file: {path}");
        }
    }
}

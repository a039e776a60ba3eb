using System.IO;

namespace LibraryShared.Classes.Dependencies
{
    /// <summary>
    /// Archivos de la plataforma: la carpeta de la aplicación donde quedan las descargas y la
    /// apertura del archivo guardado.
    /// </summary>
    public interface IFileService
    {
        /// <summary>
        /// Carpeta de la aplicación donde se guardan los archivos descargados.
        /// </summary>
        string GetDocumentsPath();

        /// <summary>
        /// Guarda el contenido con el nombre dado en la carpeta de la aplicación y lo abre.
        /// </summary>
        void SaveAndOpenFile(MemoryStream stream, string fileName);
    }
}

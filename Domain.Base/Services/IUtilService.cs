using System;
using System.IO;
using System.Threading.Tasks;
using Common.Base.Enum.Util;
using Domain.Base.Models.Utils;

namespace Domain.Base.Services
{
    /// <summary>
    /// Servicios de utilidades de la aplicación.
    /// </summary>
    public interface IUtilService
    {
        /// <summary>
        /// Verdadero mientras una descarga está en curso; otra no empieza hasta que termine.
        /// </summary>
        bool IsDownloading { get; }

        /// <summary>
        /// Recibe el archivo descargado (contenido y nombre).
        /// </summary>
        Action<MemoryStream, string> OpenDownloadedFile { get; set; }

        Task<bool> CheckVersionAndValidateContinue(string localVersion, OSEnum OS);

        Task<string> RequestContactAsync(RequestContactModel requestContactModel);

        Task DeleteAccountAsync(string pass);

        Task<bool> IsHoliday(DateTime datetime);

        /// <summary>
        /// Descarga el reporte de la dirección dada y lo entrega a OpenDownloadedFile.
        /// </summary>
        Task GetReportFile(string url, string folderDevicePath);

        /// <summary>
        /// Extensión del nombre del archivo cuando la respuesta no trae uno.
        /// </summary>
        void ChangeDefaultFileType(string defaultFileType);
    }
}

/*
 * Declares the utility web calls implemented by WSUtilRepository: version lookup, contact
 * requests, account deletion, holiday checks and file downloads.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Base.Infraestructure.DTO.Request.Utils;
using Common.Base.Enum.Util;
using Infraestructure.Base.DTO.Response;

namespace Base.Infraestructure.Repositories.WS
{
    /// <summary>
    /// Servicios web de utilidades: versión, contacto, eliminación de cuenta, festivos y reportes.
    /// </summary>
    public interface IWSUtilRepository
    {
        Task<string> FindCurrentVersionAsync(OSEnum os);

        Task<string> RequestContactAsync(RequestContactDTO request);

        Task<ResponseDTO<bool?>> DeleteAccountAsync(string password);

        Task<bool> IsHoliday(DateTime date);

        /// <summary>
        /// The callback receives the buffered response and a cancellation token, and both are
        /// disposed once its task completes.
        /// </summary>
        Task StartDownloadFile(string url, Func<HttpResponseMessage, CancellationToken, Task> onDownloaded);
    }
}

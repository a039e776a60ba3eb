/*
 * Wraps the utility web repository for contact requests, app version checks, account deletion,
 * holiday lookup and report downloads. GetReportFile records the target folder and passes Download
 * to the repository as the response callback. Download reads that folder and the fallback file
 * type from shared fields and hands the file to the OpenDownloadedFile delegate. IsDownloading
 * keeps a second download from starting while one is running.
 */
using Domain.Base.Services.PortalLogin;
using Base.Infraestructure.Repositories.WS;
using Common.Base.Dependencies.Mapper;
using Common.Base.Dependencies.Preferences;
using Common.Shared.Classes.Helpers;
using Common.Base.Exceptions;
using Base.Infraestructure.DTO.Request.Utils;
using Common.Base.Enum.Util;
using AutoMapper;
using Domain.Base.Models.Utils;
using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Domain.Base.Services
{
    public class UtilService : IUtilService
    {
        #region Attributes

        private readonly IUserPortalLoginService _portalLoginService;
        private readonly IWSUtilRepository _wsUtilRepository;
        private readonly IMapper _mapper;
        private string _folderDevicePath;
        /// <summary>
        /// Extension used for the fallback file name when a response has no Content-Disposition
        /// name; ChangeDefaultFileType replaces it.
        /// </summary>
        private string _fileType = "pdf";

        #endregion
        #region Properties

        public bool IsDownloading { get; private set; }
        /// <summary>
        /// Receives each downloaded file. It must be assigned before a download completes, because
        /// Download invokes it directly.
        /// </summary>
        public Action<MemoryStream, string> OpenDownloadedFile { get; set; }

        #endregion
        #region Constructor

        public UtilService
        (
            IWSUtilRepository wsUtilRepository,
            IUserPortalLoginService portalLoginService,
            IMapperDependency mapperDependency
        )
        {
            _portalLoginService = portalLoginService;
            _wsUtilRepository = wsUtilRepository;
            _mapper = mapperDependency.GetMapper();
        }

        #endregion
        #region METHODS

        public async Task<string> RequestContactAsync(RequestContactModel requestContactModel)
        {
            var payload = _mapper.Map<RequestContactDTO>(requestContactModel);
            return await _wsUtilRepository.RequestContactAsync(payload);
        }

        public async Task<string> FindCurrentVersionAsync(OSEnum OS, string defaultVersion)
        {
            return await _wsUtilRepository.FindCurrentVersionAsync(OS);
        }

        /// <summary>
        /// Returns false when the store version is newer than localVersion. A store value without a
        /// dot gets ".0" appended because System.Version needs at least two parts: "5" becomes
        /// "5.0", which against local "4.9" gives false, while "4.9" against "4.9" gives true.
        /// localVersion is not padded, so it must already have two to four parts.
        /// </summary>
        public async Task<bool> CheckVersionAndValidateContinue
        (
            string localVersion,
            OSEnum OS
        )
        {
            var storeVersion = await FindCurrentVersionAsync(OS, localVersion );
            storeVersion = storeVersion.IndexOf('.') < 0 ? storeVersion + ".0" : storeVersion;
            Version newVersion = new Version(storeVersion);
            Version currentVersion = new Version(localVersion);

            if (newVersion > currentVersion)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The password is encrypted with EncryptionHelper before it is sent. A false or missing
        /// Data flag in the reply is raised as WsControlledErrorException.
        /// </summary>
        public async Task DeleteAccountAsync(string pass)
        {
            EncryptionHelper helper = new EncryptionHelper
            (
                "<ENCRYPTION_KEY>",
                "<ENCRYPTION_IV>"
            );
            pass = helper.EncryptCode(pass);
            var response = await _wsUtilRepository
                .DeleteAccountAsync(pass);

            if(response.Data == false || response.Data == null) 
            {
                throw new WsControlledErrorException("Error al intentar eliminar la cuenta, intente de nuevo.");
            }
        }

        public async Task<bool> IsHoliday(DateTime datetime)
        {
            return await _wsUtilRepository.IsHoliday(datetime);
        }

        /// <summary>
        /// Sets the folder that Download reads, then starts at most one download at a time. While
        /// IsDownloading is true, further calls return without downloading, and the finally block
        /// clears the flag even when the download throws.
        /// </summary>
        public async Task GetReportFile(string url, string folderDevicePath)
        {
            _folderDevicePath = folderDevicePath;

            if (!IsDownloading)
            {
                IsDownloading = true;
                try
                {
                    await _wsUtilRepository.StartDownloadFile(url, Download);
                }
                finally
                {
                    IsDownloading = false;
                }
            }
        }

        /// <summary>
        /// Takes the file name from Content-Disposition or falls back to "tempFile." plus _fileType
        /// ("tempFile.pdf" by default), creates the folder if it is missing, copies the body into a
        /// MemoryStream and passes it on. After CopyTo the stream's position is at its end, so the
        /// receiver must seek to 0 before reading.
        /// </summary>
        private async Task Download(HttpResponseMessage response, CancellationToken cancelToken)
        {
            try
            {
                var stream = new MemoryStream();
                var fileName = response.Content.Headers?.ContentDisposition?.FileName ?? "tempFile."+_fileType;

                if (!Directory.Exists(_folderDevicePath))
                {
                    Directory.CreateDirectory(_folderDevicePath);
                }

                var destinationFilePath = Path.Combine(_folderDevicePath, fileName);

                (await response.Content.ReadAsStreamAsync()).CopyTo(stream);
                OpenDownloadedFile.Invoke(stream, fileName);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void ChangeDefaultFileType(string defaultFileType)
        {
            _fileType = defaultFileType;
        }
        #endregion
    }
}

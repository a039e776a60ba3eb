using System;
using System.IO;
using Domain.Base.Services;
using LibraryShared.Classes.Dependencies;
using LibraryShared.Classes.Helpers;
using Prism.Commands;
using Prism.Navigation;

namespace LibraryShared.ViewModels.Pages.MyQueries.WalletStatus
{
    /// <summary>
    /// Exporta el estado de cuenta del cliente del proyecto recibido en PDF o en Excel: lo descarga,
    /// lo guarda en la carpeta de la aplicación y lo abre. Cada módulo da las direcciones.
    /// </summary>
    public abstract class WalletExportPageViewModelBase : WalletPageViewModelBase
    {
        #region Fields

        private const string PdfFileType = "pdf";

        private const string XlsFileType = "xls";

        private const string NoProjectMessage = "Selecciona un proyecto para exportar su estado de cuenta.";

        private const string DownloadingMessage = "Ya hay una descarga en curso; espera a que termine.";

        private readonly IFileService _fileService;

        private readonly IUtilService _utilService;

        #endregion

        #region Properties

        /// <summary>
        /// Dirección del estado de cuenta en PDF.
        /// </summary>
        protected abstract string PDFEndPoint { get; }

        /// <summary>
        /// Dirección del estado de cuenta en Excel.
        /// </summary>
        protected abstract string XLSEndPoint { get; }

        public DelegateCommand DownloadPdfCommand { get; }

        public DelegateCommand DownloadXlsCommand { get; }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor de tipo WalletExportPageViewModelBase.
        /// <param name="navigationService">Servicio de navegación.</param>
        /// <param name="fileService">Archivos de la plataforma.</param>
        /// <param name="utilService">Servicio de utilidades (descarga de reportes).</param>
        /// </summary>
        protected WalletExportPageViewModelBase(INavigationService navigationService, IFileService fileService, IUtilService utilService) : base(navigationService)
        {
            _fileService = fileService;
            _utilService = utilService;
            DownloadPdfCommand = new DelegateCommand(() => Download(() => PDFEndPoint, PdfFileType));
            DownloadXlsCommand = new DelegateCommand(() => Download(() => XLSEndPoint, XlsFileType));
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Descarga el reporte; mientras otra descarga sigue en curso no empieza una segunda.
        /// </summary>
        private async void Download(Func<string> endPoint, string fileType)
        {
            if (AccountSelected == null)
            {
                Message = NoProjectMessage;
                return;
            }

            if (_utilService.IsDownloading)
            {
                Message = DownloadingMessage;
                return;
            }

            try
            {
                using (LoadingComponent.Show())
                {
                    Message = null;
                    _utilService.ChangeDefaultFileType(fileType);
                    _utilService.OpenDownloadedFile = OpenDownloadedFile;
                    await _utilService.GetReportFile(endPoint(), _fileService.GetDocumentsPath());
                }
            }
            catch (Exception e)
            {
                await ExceptionHelper.Handle(e, this);
            }
        }

        /// <summary>
        /// Guarda y abre el archivo descargado.
        /// </summary>
        private void OpenDownloadedFile(MemoryStream stream, string fileName)
        {
            try
            {
                // The header may bring the name in quotes.
                fileName = fileName?.Trim('"');
                _fileService.SaveAndOpenFile(stream, fileName);
                Message = $"Se descargó el archivo {fileName}.";
            }
            catch (Exception e)
            {
                ExceptionHelper.Handle(e, this);
            }
        }

        #endregion
    }
}

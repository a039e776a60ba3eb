/*
 * Drives the access-control help screen. It builds four step images from SVG files embedded in the
 * LibraryShared assembly, asks for network-state and phone permissions while App.FirstRun is set,
 * and records in user preferences that the help screen has been shown. LoginPageViewModel reads
 * that same IS_NOT_FIRST_LAUNCH flag to decide whether to open this screen, so after it has
 * appeared once it is skipped. ExitCommand goes back.
 */
using System;
using System.Reflection;
using System.Threading.Tasks;
using FFImageLoading.Svg.Forms;
using LibraryShared.Classes.Helpers;
using LibraryShared.ViewModels;
using Prism.Commands;
using Prism.Navigation;
using Xamarin.Essentials;
using Xamarin.Forms;
using ImageResourceExtension = LibraryShared.Classes.Extensions.ImageResourceExtension;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Common.Base.Dependencies.Preferences;
using Constants.Base;

namespace PelsaTo.ViewModels.Pages.AccessControl
{
    /// <summary>
    /// Ventana de ayuda
    /// Manejar l'ogica de presentación
    /// </summary>
    public class HelpViewPageViewModel : ViewModelBase
    {
        private readonly IUserPreferencesDependency _userPreferences;

        #region Commands

        public DelegateCommand ExitCommand { get; }

        #endregion

        #region Property Changed

        /// <summary>
        /// Width of the app's main page, captured in OnAppearing; the setter skips the change
        /// notification when the value is unchanged.
        /// </summary>
        private double _screenWidth;

        public double ScreenWidth
        {
            get => _screenWidth;
            set
            {
                if (_screenWidth == value) return;
                _screenWidth = value;
                OnPropertyChanged(nameof(this.ScreenWidth));
            }
        }

        private ObservableCollection<SvgImageSource> _imageList;

        public ObservableCollection<SvgImageSource> ImageList
        {
            get => _imageList;
            set
            {
                if (Equals(ImageList, value)) return;
                _imageList = value;
                OnPropertyChanged(nameof(this.ImageList));
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor de tipo HelpViewPageViewModel que inicializa los componentes.
        /// <param name="navigationService">Servicio de navegación.</param>
        /// </summary>
        public HelpViewPageViewModel(INavigationService navigationService,IUserPreferencesDependency userPreferences) : base(navigationService)
        {
            ExitCommand = new DelegateCommand(ExitCommandExecute);
            _userPreferences = userPreferences;
            // The list order is the order of the steps; GetSVGImage expands each short name into a
            // full embedded resource name.
            ImageList = new ObservableCollection<SvgImageSource>(new List<SvgImageSource>()
            {
                GetSVGImage("AccesControl.accescontrol-stepone"),
                GetSVGImage("AccesControl.accescontrol-steptwo"),
                GetSVGImage("AccesControl.accescontrol-stepthree"),
                GetSVGImage("AccesControl.accescontrol-stepfour"),
            });
        }

        #endregion

        #region Event Methods

        /// <summary>
        /// Método que se ejecuta cuando una página es navegada.
        /// </summary>
        public override async void Initialize(INavigationParameters parameters)
        {
            // App.FirstRun is shared app state; RequestPermissions clears it before its first
            // await, so an Initialize that runs while the prompts are open does not ask again.
            if (App.FirstRun)
            {
                await RequestPermissions();
            }

            base.Initialize(parameters);
        }

        private async Task RequestPermissions()
        {
            App.FirstRun = false;

            // Yielding first returns control to Initialize's caller before the permission prompts
            // start.
            await Task.Yield();
            await Permissions.RequestAsync<Permissions.NetworkState>();
            await Permissions.RequestAsync<Permissions.Phone>();
        }

        public async override void OnAppearing()
        {
            base.OnAppearing();
            await Task.Yield();
            // Read after a yield, so the width is taken once the appearing call has returned
            // rather than during it.
            ScreenWidth = Application.Current.MainPage.Width;
            // Marks the help as seen; LoginPageViewModel.OnNavigatedTo checks this flag before
            // sending the user here.
            _userPreferences.StoreBoolValue(GlobalConfig.IS_NOT_FIRST_LAUNCH, true);
        }
        #endregion

        #region Protected Methods

        private void ExitCommandExecute()
        {
            base.NavigationService.GoBackAsync();
        }

        #endregion

        #region Private Methods

        private SvgImageSource GetSVGImage(string image)
        {
            // Example: "AccesControl.accescontrol-stepone" becomes
            // LibraryShared.Resources.Images.AccesControl.accescontrol-stepone.svg, looked up in
            // the assembly that holds ImageResourceExtension.
            string url = $"LibraryShared.Resources.Images.{image}.svg";

            return SvgImageSource.FromResource(url, typeof(ImageResourceExtension).GetTypeInfo().Assembly, 0, 0, true, null);
        }

        #endregion
    }
}

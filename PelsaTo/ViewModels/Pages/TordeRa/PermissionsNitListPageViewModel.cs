/*
 * Lists the applications the user has NIT roles in and routes the user onward. Each time the page
 * appears, it fetches the NIT roles for all applications, maps them into ApplicationViewModel
 * items and subscribes to each item's Select event. Selecting an item opens
 * PermissionsForApplicationPage with that application's model as a parameter. GoAddNewNitCommand
 * opens AddNewNitPage.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using AutoMapper;
using Common.Base.Dependencies.Mapper;
using Domain.Base.Models.PortalLogin;
using Domain.Base.Services.PortalLogin;
using LibraryShared.Classes.Helpers;
using LibraryShared.ViewModels;
using PelsaTo.ViewModels.Pages.TordeRa.Permissions;
using Prism.Commands;
using Prism.Navigation;
using System.Collections.Generic;

namespace PelsaTo.ViewModels.Pages.TordeRa
{
    /// <summary>
    /// Defines the <see cref="PermissionsNitListPageViewModel" />
    /// </summary>
    public class PermissionsNitListPageViewModel : ViewModelBase
    {
        #region Fields

        private readonly IMapper _mapper;
        private readonly IUserPortalLoginService _userPortalLogin;
        private ICollection<ApplicationViewModel> _applicationList;

        #endregion

        #region Constructor

        public PermissionsNitListPageViewModel(INavigationService navigationService, IMapperDependency mapperDependency, IUserPortalLoginService userPortalLogin) : base(navigationService)
        {
            _mapper = mapperDependency.GetMapper();
            _userPortalLogin = userPortalLogin;
            GoAddNewNitCommand = new DelegateCommand(GoAddNewNitCommandExecute);
        }

        #endregion

        #region Properties

        public DelegateCommand GoAddNewNitCommand { get; }

        /// <summary>
        /// Gets or sets the ApplicationList
        /// </summary>
        public ICollection<ApplicationViewModel> ApplicationList
        {
            get => _applicationList;
            set {
                if (Equals(ApplicationList, value)) return;
                _applicationList = value;
                OnPropertyChanged();
            }
        }

        #endregion

        #region Override Functions

        public override async void OnAppearing()
        {
            // Loading happens here rather than in the constructor, so the list is fetched again,
            // with new item view models, every time the page appears.
            base.OnAppearing();

            try
            {
                using (LoadingComponent.Show())
                {
                    var applist = await _userPortalLogin.GetNitsRolesAllApps();
                    ApplicationList = new ObservableCollection<ApplicationViewModel>(_mapper.Map<List<ApplicationViewModel>>(applist));
                    // Each new item's Select is wired to ApplicationSelected; the items are
                    // replaced on every appearance, so the subscriptions are made again for the
                    // new items.
                    foreach (var application in ApplicationList)
                    {
                        application.Select += ApplicationSelected;
                    }
                }
            }

            catch (Exception ex)
            {
                // On a load failure the error is handled and the page is left instead of showing
                // an empty list.
                await ExceptionHelper.Handle(ex, this);
                await NavigationService.GoBackAsync();
            }
        }
        #endregion

        #region Functions

        private async void GoAddNewNitCommandExecute()
        {
            await NavigationService.NavigateAsync("AddNewNitPage");
        }

        async Task ApplicationSelected(CompanyRolesApplicationModel roles)
        {
            // The receiving page must read the model under the same "rolesList" key.
            var parameters = new NavigationParameters
            {
                { "rolesList", roles }
            };

            await NavigationService.NavigateAsync("PermissionsForApplicationPage", parameters);
        }
        #endregion
    }
}

/*
 * Lets the user ask for access for a NIT across several applications. At construction it loads the
 * user's applications and maps them into ApplicationNewNitViewModel rows for the page. It also
 * routes the application service's validation messages to alerts. RequestPermCommand checks the
 * entered NIT and that some role is enabled, then verifies the NIT with the application service.
 * It then builds one request per application from its enabled roles and the user's email, sends
 * them in one call, and resets the form. Loading and request work run under
 * LoadingComponent.Show(), and exceptions go to ExceptionHelper.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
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

namespace PelsaTo.ViewModels.Pages.TordeRa
{
    public class AddNewNitPageViewModel : ViewModelBase
    {
        private readonly IApplicationService _applicationService;
        private readonly IMapper _mapper;
        private readonly IUserPortalLoginService _userPortalLogin;
        private ICollection<ApplicationNewNitViewModel> _applicationsPermission;
        private DelegateCommand _requestPermCommand;
        private string _nitToAdd;

        #region Properties

        public ICollection<ApplicationNewNitViewModel> ApplicationsPermission
        {
            get => _applicationsPermission;
            private set 
            {
                // Collections have no value equality here, so this is a reference check: assigning
                // the same instance raises no notification, but a new collection with the same
                // items does.
                if (Equals(ApplicationsPermission, value)) return;
                _applicationsPermission = value;
                OnPropertyChanged();
            }
        }
        public DelegateCommand RequestPermCommand
        {
            get => _requestPermCommand;
            set
            {
                if (Equals(_requestPermCommand, value)) return;
                _requestPermCommand = value;
                OnPropertyChanged();
            }
        }
        public string NitToAdd
        {
            get => _nitToAdd;
            set
            {
                // Ordinal comparison means a change in letter case alone still counts as a change
                // and notifies.
                if (string.Equals(_nitToAdd, value, StringComparison.Ordinal)) return;
                _nitToAdd = value;
                OnPropertyChanged();
            }
        }

        #endregion

        #region Constructor

        public AddNewNitPageViewModel(INavigationService navigationService, IMapperDependency mapperDependency, IApplicationService applicationService, IUserPortalLoginService userPortalLogin) : base(navigationService)
        {
            _mapper = mapperDependency.GetMapper();
            _userPortalLogin = userPortalLogin;
            _applicationService = applicationService;
            // The load is started but not awaited, so the constructor returns at the first await
            // inside it and the command below is set before the applications arrive.
            LoadDataAsync();
            RequestPermCommand = new DelegateCommand(RequestPermCommandExecute);
        }

        #endregion

        #region Functions

        private async Task LoadDataAsync() 
        {
            // Each message the application service raises through OnValidation is shown as an
            // alert via ShowInfoMessage.
            _applicationService.OnValidation += ShowInfoMessage;
             using (LoadingComponent.Show())
             {
                try
                {
                    var applications = await _userPortalLogin.GetApplications();
                    // AutoMapper produces a List, which is wrapped in an ObservableCollection so
                    // the page sees a single new collection.
                    ApplicationsPermission = new ObservableCollection<ApplicationNewNitViewModel>(_mapper.Map<List<ApplicationNewNitViewModel>>(applications));
                }

                catch (Exception ex)
                {
                    // If loading fails, the error is handled first and the page is then left,
                    // since it has nothing to show.
                    await ExceptionHelper.Handle(ex, this);
                    await NavigationService.GoBackAsync();
                }
            }
        }

        private void ShowInfoMessage(string message) 
        {
            DialogsComponent.Alert(message, "Aceptar");
        }
        private async void RequestPermCommandExecute()
        {
            // A null or empty NIT stops here with an alert, before any application or role is
            // inspected.
            if (string.IsNullOrEmpty(NitToAdd))
            {
                DialogsComponent.Alert("Debes ingresar un nit", "Aceptar");
                return;
            }

            // Keeps only applications with at least one enabled role; with three applications
            // where only the second has an enabled role, one request is built.
            var appsToRequested = ApplicationsPermission.Where(x => x.RoleList.Any(i => i.Enable)).ToList();
            if (appsToRequested.Count == 0)
            {
                DialogsComponent.Alert("Debes seleccionar un Rol", "Aceptar");
            }
            else
            {
                try
                {
                    using (LoadingComponent.Show())
                    {
                        var res = await _applicationService.VerifyNitAsync(NitToAdd);
                        // When verification returns null, nothing is sent, the form is left as is
                        // and no success alert appears.
                        if (res != null)
                        {
                            var userInfo = await _userPortalLogin.GetUserInfoAsync();
                            var listObjReq = new List<RequestNitAccesWithUserNameModel>();
                            // Each kept application is paired with its enabled roles mapped to
                            // RoleModel and a fresh request object, then deconstructed into app,
                            // roles and objReq.
                            foreach (var (app, roles, objReq) in appsToRequested.Select(
                                app => new
                                {
                                    app,
                                    roles =
                                        _mapper.Map<List<RoleModel>>(
                                            app.RoleList.Where(x => x.Enable == true))
                                }).Select(c => (
                                    c.app,
                                    c.roles,
                                    objReq: new RequestNitAccesWithUserNameModel()
                                )))
                            {
                                // First() always has an element, because the filter above kept
                                // only applications whose RoleList contains an enabled role.
                                objReq.ApplicationIdentifier = app.RoleList.First().ApplicationId;
                                objReq.UserName = userInfo.Email;
                                objReq.RolesList = roles;

                                // Stamps the entered NIT onto every mapped role so each role in
                                // the request carries it.
                                foreach (var role in objReq.RolesList)
                                {
                                    role.Nit = NitToAdd;
                                }
                                listObjReq.Add(objReq);
                            }
                            // All per-application requests go in one call; if it throws, the catch
                            // below runs and the clearing, alert and reset that follow are
                            // skipped.
                            await _userPortalLogin.RequestNitAccesWithUserNameAllApps(NitToAdd, listObjReq);
                            _userPortalLogin.ClearConsultedRoles();
                            DialogsComponent.Alert("Guardado Correctamente", "Aceptar");
                            // After a successful save, every role in every application is
                            // unchecked and the NIT is cleared so the form starts blank.
                            foreach (var app in ApplicationsPermission)
                            {
                                foreach (var role in app.RoleList)
                                {
                                    role.Enable = false;
                                    role.Selected = false;
                                }
                            }
                            NitToAdd = "";
                        }
                    }
                }
                catch (Exception ex)
                {
                    ExceptionHelper.Handle(ex, this);
                }
            }
        }
        #endregion
    }
}

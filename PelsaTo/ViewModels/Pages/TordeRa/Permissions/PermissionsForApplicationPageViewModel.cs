/*
 * Shows, for one application chosen earlier, its companies as Nit rows with their roles, and lets
 * the user request roles they do not yet hold. Initialize takes the application from the
 * navigation parameters and maps its company contracts into NitViewModel rows through AutoMapper.
 * It then wires each row and role. A role change recomputes the row's HaveChanges against the
 * original contract, and a row's request command calls RequestPermissions. The roles in
 * AppSelected's contracts are the baseline for every comparison.
 */
using AutoMapper;
using Common.Base.Dependencies.Mapper;
using Domain.Base.Models;
using Domain.Base.Models.PortalLogin;
using Domain.Base.Services.PortalLogin;
using LibraryShared.Classes.Dependencies;
using LibraryShared.Classes.Helpers;
using LibraryShared.ViewModels;
using Prism.Commands;
using Prism.Navigation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace PelsaTo.ViewModels.Pages.TordeRa.Permissions
{
    public class PermissionsForApplicationPageViewModel : ViewModelBase
    {
        private readonly IUserPortalLoginService _userPortalLogin;

        public DelegateCommand GoAddNewNitCommand { get; }

        private readonly IMapper _mapper;

        private ICollection<NitViewModel> _nitList;

        private CompanyRolesApplicationModel _appSelected;

        private bool _isUniquePermission;

        #region Property Changed

        public ICollection<NitViewModel> NitList
        {
            get => _nitList;
            set
            {
                if (Equals(NitList, value)) return;
                _nitList = value;
                OnPropertyChanged(nameof(this.NitList));
            }
        }


        public CompanyRolesApplicationModel AppSelected
        {
            get => _appSelected;
            set
            {
                if (Equals(_appSelected, value)) return;
                _appSelected = value;
                OnPropertyChanged(nameof(AppSelected));
            }
        }

        public bool IsUniquePermission
        {
            get => _isUniquePermission;
            private set
            {
                if (_isUniquePermission == value) return;
                _isUniquePermission = value;
                OnPropertyChanged(nameof(IsUniquePermission));
            }
        }

        #endregion

        public PermissionsForApplicationPageViewModel(INavigationService navigationService, IUserPortalLoginService userPortalLogin, IMapperDependency mapperDependency) : base(navigationService)
        {
            this._userPortalLogin = userPortalLogin;
            this._mapper = mapperDependency.GetMapper();
            GoAddNewNitCommand = new DelegateCommand(GoAddNewNitCommandExecute);
        }

        /// <summary>
        /// Navega a pagina de agregar nit
        /// </summary>
        private async void GoAddNewNitCommandExecute()
        {
            await base.NavigationService.NavigateAsync("AddNewNitPage");
        }

        /// <summary>
        /// Inicia los datos
        /// </summary>
        public override void Initialize(INavigationParameters parameters)
        {
            // Expects the parameters "rolesList" with the application and "RequestOnePermission";
            // AppSelected is used right away, so "rolesList" must be present.
            this.AppSelected = parameters.GetValue<CompanyRolesApplicationModel>("rolesList");
            this.IsUniquePermission = parameters.GetValue<bool>("RequestOnePermission");
            this.NitList = new ObservableCollection<NitViewModel>(_mapper.Map<List<NitViewModel>>(this.AppSelected.ListCompanyRolesContract));
            foreach (var nitViewModel in NitList)
            {
                nitViewModel.RequestPermissions += this.RequestPermissions;
                foreach (var role in nitViewModel.Roles)
                {
                    // A role that already has a company name counts as held. CompanyName set and
                    // Enable false gives Enable true and Editable false. CompanyName null and
                    // Enable false gives Enable false and Editable true.
                    role.Enable = role.CompanyName != null || role.Enable;
                    role.Editable = !role.Enable;
                    // The handler closes over this row's nitViewModel. It makes selection follow
                    // the toggle, maps all the row's roles back to RoleModel and compares them
                    // with the original contract whose Nit matches.
                    role.ChangePeermission += (NitRoleViewModel changedRole) =>
                    {
                        changedRole.Selected = changedRole.Enable;
                        var rolesSelected = _mapper.Map<List<RoleModel>>(nitViewModel.Roles);
                        // First needs a contract with this Nit; the rows were mapped from this
                        // same list.
                        var originalApp = AppSelected.ListCompanyRolesContract.First(x => x.Nit == nitViewModel.Nit.Nit);
                        nitViewModel.HaveChanges = this.ValidateChange(originalApp.Roles, rolesSelected);//Comparar original con nuevo
                    };
                }
            }
            base.Initialize(parameters);
        }

        /// <summary>
        /// Verifica si hay cambios
        /// </summary>
        /// <returns>Si hay cambios</returns>
        private bool ValidateChange(List<RoleModel> originalRoles, List<RoleModel> rolesChanged)
        {
            var changes = new List<string>();
            // Pairs roles by position, so both lists must be in the same order and the changed
            // list at least as long; the list built in the change handler keeps the row's order.
            // Example: three roles with one toggled yield at least one difference, so the result
            // is true.
            for (int index = 0; index < originalRoles.Count; index++)
            {
                changes.AddRange(ObjectsComparerHelper.CompareObjectsSameType(originalRoles[index], rolesChanged[index]));
            }
            return changes.Count != 0;
        }

        private async Task RequestPermissions(NitViewModel nitSelected)
        {
            using (base.LoadingComponent.Show())
            {
                try
                {
                    var user = await this._userPortalLogin.GetUserInfoAsync();

                    var nitSelectedContract = _mapper.Map<CompanyRolesModel>(nitSelected);

                    // Only roles marked Selected are requested; when none are, nothing is sent and
                    // no message appears.
                    var rolesToRequest = nitSelectedContract.Roles.FindAll(x => x.Selected);
                    if (rolesToRequest.Count > 0)
                    {
                        List<RequestNitAccesWithUserNameModel> listObjReq = new List<RequestNitAccesWithUserNameModel>();
                        // One request for this application and the signed-in user's email, sent
                        // for the row's Nit.
                        RequestNitAccesWithUserNameModel objReq = new RequestNitAccesWithUserNameModel()
                        {
                            ApplicationIdentifier = nitSelected.Nit.ApplicationId,
                            UserName = user.Email,
                            RolesList = rolesToRequest
                        };
                        listObjReq.Add(objReq);
                        await _userPortalLogin.RequestNitAccesWithUserNameAllApps(nitSelected.Nit.Nit, listObjReq);
                        // Clears the roles the service has cached, after the request has been
                        // sent.
                        this._userPortalLogin.ClearConsultedRoles();
                        base.DialogsComponent.Alert("Guardado Correctamente", "Aceptar");
                        // Requested roles are locked and deselected, and the row no longer counts
                        // as changed.
                        foreach (var roleViewModel in nitSelected.Roles.Where(rol => rol.Selected))
                        {
                            roleViewModel.Editable = false;
                            roleViewModel.Selected = false;
                        }
                        nitSelected.HaveChanges = false;
                    }
                }
                catch (Exception e)
                {
                    // Errors are handled inside the loading scope, so the indicator still closes
                    // when the request fails.
                    ExceptionHelper.Handle(e, this);
                }
            }
        }

    }
}

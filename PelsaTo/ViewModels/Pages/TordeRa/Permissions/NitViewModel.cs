/*
 * View model for one Nit row in the permissions list. It wraps a CompanyRolesModel and its role
 * rows and tracks whether those roles differ from the stored ones. It forwards a permission
 * request to whoever subscribes to RequestPermissions, as PermissionsForApplicationPageViewModel
 * does.
 */
using Domain.Base.Models.PortalLogin;
using LibraryShared.ViewModels;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PelsaTo.ViewModels.Pages.TordeRa.Permissions
{
    public class NitViewModel : ViewModelBase
    {
        #region Events

        public event ProductDelegate RequestPermissions;

        #endregion

        #region Properties

        private CompanyRolesModel _nit;
        public CompanyRolesModel Nit
        {
            get => _nit;
            set
            {
                if (Equals(_nit, value)) return;
                _nit = value;
                // NitName is derived from Nit, so it is re-announced whenever Nit changes.
                OnPropertyChanged(nameof(NitName));
                OnPropertyChanged(nameof(this.Nit));
            }
        }

        private ICollection<NitRoleViewModel> _roles;
        public ICollection<NitRoleViewModel> Roles
        {
            get => _roles;
            set
            {
                if (Equals(Roles, value)) return;
                _roles = value;
                OnPropertyChanged(nameof(this.Roles));
            }
        }

        private bool _haveChanges;
        public bool HaveChanges
        {
            get => _haveChanges;
            set
            {
                if (_haveChanges == value) return;
                _haveChanges = value;
                OnPropertyChanged(nameof(this.HaveChanges));
            }
        }
        #endregion

        #region CostructorElements
        public string NitName
        {
            get
            {
                // Companies not yet enabled get a pending-approval prefix: company X shows as
                // "PENDIENTE DE APROBACIÓN - X". The getter reads Nit directly, so Nit must be
                // set.
                if (!this.Nit.CompanyEnable)
                {
                    return $"PENDIENTE DE APROBACIÓN - {Nit.CompanyName}";
                }
                return Nit.CompanyName;
            }
        }
        #endregion

        #region Commands
        /// <summary>
        /// Each execution raises RequestPermissions with this row; the command does not await the
        /// handler's Task.
        /// </summary>
        public System.Windows.Input.ICommand RequestPermissionsCommand => new Prism.Commands.DelegateCommand((()=> { RequestPermissions?.Invoke(this); }));
        #endregion

        #region Constructor
        public NitViewModel()
        {
            
        }
        #endregion

        #region Public functions

        public delegate Task ProductDelegate(NitViewModel rolesChanged);
        #endregion

    }
}

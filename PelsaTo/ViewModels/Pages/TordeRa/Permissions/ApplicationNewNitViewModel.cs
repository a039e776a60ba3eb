/*
 * Holds one application's data for the add-NIT page: its identifier, name, roles, terms text and
 * URL. Each setter notifies bindings only when the value actually changes.
 */
using System.Collections.Generic;
using LibraryShared.ViewModels;


namespace PelsaTo.ViewModels.Pages.TordeRa.Permissions
{
    public class ApplicationNewNitViewModel : ViewModelBase
    {
        private string _applicationIdentifier;
        private string _name;
        private ICollection<NitRoleViewModel> _roleList;
        private string _termsAndConditions;
        private string _url;


        public string ApplicationIdentifier
        {
            get => _applicationIdentifier;
            set {
                // Ordinal comparison is used, so a change in case alone counts as a new value;
                // this holds for every string property here.
                if (string.Equals(_applicationIdentifier, value, System.StringComparison.Ordinal)) return;
                _applicationIdentifier = value;
                OnPropertyChanged();
            }
        }
        public string Name
        {
            get => _name;
            set {
                if (string.Equals(_name, value, System.StringComparison.Ordinal)) return;
                _name = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// The roles shown for this application; the add-NIT page reads their Enable and Selected
        /// flags and resets them after a save.
        /// </summary>
        public ICollection<NitRoleViewModel> RoleList
        {
            get => _roleList;
            set {
                // This is a reference comparison, so a different collection with the same roles
                // still notifies.
                if (Equals(RoleList, value)) return;
                _roleList = value;
                OnPropertyChanged();
            }
        }
        public string TermsAndConditions
        {
            get => _termsAndConditions;
            set {
                if (string.Equals(_termsAndConditions, value, System.StringComparison.Ordinal)) return;
                _termsAndConditions = value;
                OnPropertyChanged();
            }
        }
        public string URL
        {
            get => _url;
            set {
                if (string.Equals(_url, value, System.StringComparison.Ordinal)) return;
                _url = value;
                OnPropertyChanged();
            }
        }
    }
}

/*
 * Holds one role's bindable state: each setter stores a value only when it differs from the
 * current one and then raises a property-change notice, so bindings that write back an unchanged
 * value cause no extra notices. Enable is the only property that also raises ChangePeermission,
 * giving listeners a role-level hook besides the per-property notice. Selected, General,
 * EnableGeneral and Editable are independent flags, and changing one never updates another.
 */
using LibraryShared.ViewModels;

namespace PelsaTo.ViewModels.Pages.TordeRa.Permissions
{
    /// <summary>
    /// One role inside an application, with the tick state used to build access requests and the
    /// tax id the request is for.
    /// </summary>
    public class NitRoleViewModel: ViewModelBase
    {
        #region delegates

        /// <summary>
        /// The delegate passes the role itself, so one handler subscribed to many roles can tell
        /// which role changed.
        /// </summary>
        public delegate void ProductDelegate(NitRoleViewModel role);
        #endregion

        #region fields

        private int _roleId;
        private string _name;
        private bool _general;
        private bool _enable;
        private string _applicationId;
        private string _applicationName;
        private int? _sectionId;
        private int? _order;
        private string _nit;
        private string _companyName;
        private bool _selected;
        /// <summary>
        /// Starts true, so a role can be edited unless told otherwise.
        /// </summary>
        private bool _editable = true;
        private bool _enableGeneral;

        #endregion

        #region events

        /// <summary>
        /// Raised from inside the Enable setter, so handlers run synchronously, after the new value
        /// is stored but before the Enable property notice goes out.
        /// </summary>
        public event ProductDelegate ChangePeermission;

        #endregion

        #region properties
        public int RoleId
        {
            get => _roleId;
            set
            {
                // Comparing before assigning keeps a write of the same id from raising a notice,
                // which also stops two-way bindings from echoing changes back and forth.
                if (_roleId == value) return;
                _roleId = value;
                OnPropertyChanged();
            }
        }
        public string Name
        {
            get => _name;
            set {
                // Ordinal comparison treats "Admin" and "admin" as different and raises a notice,
                // while null to null counts as equal and raises none.
                if (string.Equals(_name, value, System.StringComparison.Ordinal)) return;
                _name = value;
                OnPropertyChanged();
            }
        }
        public bool General
        {
            get => _general;
            set
            {
                if (_general == value) return;
                _general = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// A real change of Enable raises ChangePeermission before the property notice; setting the
        /// same value raises neither.
        /// </summary>
        public bool Enable
        {
            get => _enable;
            set
            {
                if (_enable == value) return;
                _enable = value;
                // The field is already updated here, so a ChangePeermission handler that reads
                // Enable sees the new value.
                OnEnableChanged();
                OnPropertyChanged();
            }
        }
        public string ApplicationId
        {
            get => _applicationId;
            set {
                if (string.Equals(_applicationId, value, System.StringComparison.Ordinal)) return;
                _applicationId = value;
                OnPropertyChanged();
            }
        }
        public string ApplicationName
        {
            get => _applicationName;
            set {
                if (string.Equals(_applicationName, value, System.StringComparison.Ordinal)) return;
                _applicationName = value;
                OnPropertyChanged();
            }
        }
        public int? SectionId
        {
            get => _sectionId;
            set {
                // Equals on boxed nullable ints treats two nulls as equal, so null to null raises
                // no change.
                if (Equals(SectionId, value)) return;
                _sectionId = value;
                OnPropertyChanged();
            }
        }
        public int? Order
        {
            get => _order;
            set {
                if (Equals(Order, value)) return;
                _order = value;
                OnPropertyChanged();
            }
        }
        public string Nit
        {
            get => _nit;
            set {
                if (string.Equals(_nit, value, System.StringComparison.Ordinal)) return;
                _nit = value;
                OnPropertyChanged();
            }
        }
        public string CompanyName
        {
            get => _companyName;
            set {
                if (string.Equals(_companyName, value, System.StringComparison.Ordinal)) return;
                _companyName = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Changing Selected raises only its own notice and never ChangePeermission, so listeners
        /// to that event do not learn of selection changes.
        /// </summary>
        public bool Selected
        {
            get => _selected;
            set
            {
                if (_selected == value) return;
                _selected = value;
                OnPropertyChanged();
            }
        }
        public bool Editable
        {
            get => _editable;
            set
            {
                if (_editable == value) return;
                _editable = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Kept apart from General and Enable: setting it changes neither of them.
        /// </summary>
        public bool EnableGeneral
        {
            get => _enableGeneral;
            set
            {
                if (_enableGeneral == value) return;
                _enableGeneral = value;
                OnPropertyChanged();
            }
        }
        #endregion


        /// <summary>
        /// Tells subscribers that this role's Enable value changed, passing the role itself.
        /// </summary>
        public void OnEnableChanged()
        {
            // The method is public and checks nothing, so an outside call raises the event even
            // when Enable has not changed; with no subscribers the null-conditional call does
            // nothing.
            ChangePeermission?.Invoke(this);

        }

    }
}

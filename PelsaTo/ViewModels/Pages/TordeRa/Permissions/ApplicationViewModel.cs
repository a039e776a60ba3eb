/*
 * Wraps one CompanyRolesApplicationModel for a list item and exposes a command that raises Select
 * with that model. The owning page subscribes to Select to react to a tap on the item.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Domain.Base.Models;
using Domain.Base.Models.PortalLogin;
using LibraryShared.ViewModels;
using Prism.Commands;

namespace PelsaTo.ViewModels.Pages.TordeRa.Permissions
{
    /// <summary>
    /// Defines the ApplicationViewModel
    /// </summary>
    public class ApplicationViewModel:ViewModelBase
    {
        #region delegates

        /// <summary>
        /// Handlers return a Task, which lets a subscriber such as a navigating method be async.
        /// </summary>
        public delegate Task ProductDelegate(CompanyRolesApplicationModel sender);
        #endregion

        #region Fields
        private CompanyRolesApplicationModel _application;
        #endregion

        #region Events
        /// <summary>
        /// Defines the Select
        /// </summary>
        public event ProductDelegate Select;
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the Application
        /// </summary>
        public CompanyRolesApplicationModel Application
        {
            get => _application;
            set
            {
                if (Equals(_application, value)) return;
                _application = value;
                // SelectApplicationCommand builds a new DelegateCommand on each read, so this
                // notification makes bindings fetch a fresh one; whenever the command runs, it
                // passes Application as it stands at that moment.
                OnPropertyChanged(nameof(SelectApplicationCommand));
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets the SelectApplicationCommand
        /// </summary>
        public ICommand SelectApplicationCommand => new DelegateCommand(() => { Select?.Invoke(Application); });

        #endregion



    }
}

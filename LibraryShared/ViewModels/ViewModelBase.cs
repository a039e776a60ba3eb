/*
 * Gives every view model property-change notification, the navigation service it was built with,
 * the Prism container, and dialog and loading components. Initialize, navigation and
 * page-lifecycle hooks are empty virtuals that subclasses override. SetProperty stores a value and
 * notifies only when it differs, while derived setters check equality themselves and then call
 * OnPropertyChanged.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using LibraryShared.Views.Controls.Dialogs;
using LibraryShared.Views.Controls.Loading;
using Prism;
using Prism.AppModel;
using Prism.Ioc;
using Prism.Navigation;

namespace LibraryShared.ViewModels
{
    /// <summary>
    /// Base de los view models: notificación de cambios, navegación, ciclo de vida de la página,
    /// diálogos y carga.
    /// </summary>
    public class ViewModelBase : INotifyPropertyChanged, IInitialize, INavigationAware, IPageLifecycleAware
    {
        public event PropertyChangedEventHandler PropertyChanged;

        #region Properties

        /// <summary>
        /// Null when the parameterless constructor is used, so navigation needs the other
        /// constructor.
        /// </summary>
        protected INavigationService NavigationService { get; }

        /// <summary>
        /// Read from the running Prism application on each access, not stored.
        /// </summary>
        protected IContainerProvider Container => PrismApplicationBase.Current.Container;

        protected DialogsComponent DialogsComponent { get; } = new DialogsComponent();

        protected LoadingComponent LoadingComponent { get; } = new LoadingComponent();

        private bool _isBusy;
        /// <summary>
        /// Derived classes use this as a reentry guard: they return early while it is true.
        /// </summary>
        public bool IsBusy
        {
            get => _isBusy;
            set => SetProperty(ref _isBusy, value);
        }

        #endregion

        #region Constructor

        public ViewModelBase()
        {
        }

        public ViewModelBase(INavigationService navigationService)
        {
            NavigationService = navigationService;
        }

        #endregion

        #region Navigation and lifecycle

        public virtual void Initialize(INavigationParameters parameters)
        {
        }

        public virtual void OnNavigatedTo(INavigationParameters parameters)
        {
        }

        public virtual void OnNavigatedFrom(INavigationParameters parameters)
        {
        }

        public virtual void OnAppearing()
        {
        }

        public virtual void OnDisappearing()
        {
        }

        #endregion

        #region Property changed

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Nothing happens when no view is subscribed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The name is passed on explicitly so it stays the caller's property, not this
            // method's name.
            OnPropertyChanged(propertyName);
        }

        protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            // Returns false with no event when the value is unchanged; setting IsBusy to true
            // while it is already true raises nothing.
            if (EqualityComparer<T>.Default.Equals(storage, value)) return false;
            storage = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        #endregion
    }
}

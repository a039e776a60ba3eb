/*
 * Provides the navigation title's home command, which sends the user back to the main home page.
 */
using LibraryShared.ViewModels;
using Prism.Commands;
using Prism.Navigation;

namespace LibraryShared.Concret.ViewModels.Partials {
    public class NavTitleConcreteViewModel : ViewModelBase {

        public DelegateCommand GoHomeCommand { get; }

        public NavTitleConcreteViewModel(INavigationService navigationService) : base(navigationService) {
            GoHomeCommand = new DelegateCommand(GoHomeCommandExecuteAsync);
        }

        private async void GoHomeCommandExecuteAsync(){
            // The leading slash makes this an absolute route, so the navigation stack is replaced
            // rather than pushed onto.
            await NavigationService.NavigateAsync("/TordeRaMainPage/NavigationPage/TordeRaHomePage");
        }
    }
}

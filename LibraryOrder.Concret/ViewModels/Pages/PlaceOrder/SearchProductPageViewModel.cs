/*
 * Shows the product search page and, when the regular product option is chosen, moves on to the
 * product selection page.
 */
using LibraryShared.ViewModels;
using Prism.Commands;
using Prism.Navigation;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Shared.Classes.Resources;

namespace LibraryOrder.Concret.ViewModels.Pages.PlaceOrder
{
    public class SearchProductPageViewModel : ViewModelBase
    {
        #region Commands

        /// <summary>
        /// A new command instance is built each time the property is read.
        /// </summary>
        public ICommand RegularProductCommand => new DelegateCommand(async () => await RegularProduct());

        #endregion

        public SearchProductPageViewModel(INavigationService navigationService) : base(navigationService) { }

        /// <summary>
        /// No parameters are passed, so SelectProductPage starts without any product context.
        /// </summary>
        private async Task RegularProduct()
        {
            await NavigationService.NavigateAsync("SelectProductPage");

        }
    }
}

/*
 * Holds the account chosen on the queries page and sends it under the SelectedAccount key to the
 * wallet detail, advance or export page. The queries page hands the chosen account to
 * SetAccountSelected. Each redirect then sends whatever is stored, null included.
 */
using Domain.Concreto.Models;
using LibraryConsult.Concret.Utils.DataParty;
using LibraryShared.Classes.Helpers;
using LibraryShared.Enums;
using LibraryShared.ViewModels.Pages.MyQueries.WalletStatus;
using Prism.Navigation;

namespace LibraryShared.Concret.ViewModels.Pages.MyQueries.WalletStatus
{
    public class ConcretWalletStatusHomeViewModel : WalletStatusHomeViewModelBase
    {
        private AccountModel _selectedAccount;

        public override object SelectedAccount => _selectedAccount;

        public ConcretWalletStatusHomeViewModel(INavigationService navigationService) : base(navigationService) { }

        public override async void RedirectToWallet()
        {
            NavigationParameters parameters = new NavigationParameters
            {
                { "SelectedAccount", SelectedAccount }
            };
            await NavigationService.NavigateAsync("ConcretWalletDetailPage", parameters);
            // Tracking runs only after the navigation call finishes. A null account yields an
            // empty tracking model rather than an error.
            DataPartyHelper.TrackingDataParty(MasterPageEnum.C
                , "ConcretWalletDetailPage"
                , "ESTADO DE CARTERA"
                , DataPartyAccountUtil.GetDataPartyAccountModel(_selectedAccount));


        }

        public override async void RedirectToAdvance()
        {
            NavigationParameters parameters = new NavigationParameters
            {
                { "SelectedAccount", SelectedAccount }
            };
            // Unlike the wallet redirect, opening the advance page sends no tracking event.
            await NavigationService.NavigateAsync("ConcretWalletAdvancePage", parameters);
        }

        public override async void RedirectToExport()
        {
            NavigationParameters parameters = new NavigationParameters
            {
                { "SelectedAccount", SelectedAccount }
            };
            await NavigationService.NavigateAsync("ConcretWalletExportPage", parameters);
        }

        /// <summary>
        /// Only stores the account; nothing is navigated or tracked until a redirect is called.
        /// </summary>
        public void SetAccountSelected(AccountModel account)
        {
            _selectedAccount = account;
        }
    }
}

/*
 * Wallet advance page that adds nothing to the shared advance page base.
 */
namespace LibraryShared.Concret.Views.Pages.MyQueries.WalletStatus
{
    public class ConcretWalletAdvancePage : LibraryShared.Views.Pages.MyQueries.WalletStatus.WalletAdvancePageBase
    {
        public ConcretWalletAdvancePage() : base() { }
    }
}

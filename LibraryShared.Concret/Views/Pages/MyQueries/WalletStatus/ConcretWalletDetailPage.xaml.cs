/*
 * Wallet detail page that adds nothing to the shared detail page base.
 */
namespace LibraryShared.Concret.Views.Pages.MyQueries.WalletStatus
{
    public class ConcretWalletDetailPage : LibraryShared.Views.Pages.MyQueries.WalletStatus.WalletDetailPageBase
    {
        public ConcretWalletDetailPage() : base() { }
    }
}

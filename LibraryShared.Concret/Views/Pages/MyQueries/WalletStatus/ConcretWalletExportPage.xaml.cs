/*
 * Wallet export page that adds nothing to the shared export page base.
 */
namespace LibraryShared.Concret.Views.Pages.MyQueries.WalletStatus
{
    public class ConcretWalletExportPage : LibraryShared.Views.Pages.MyQueries.WalletStatus.WalletExportPageBase
    {
        public ConcretWalletExportPage() : base() { }
    }
}

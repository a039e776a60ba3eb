/*
 * Supplies the report and spreadsheet export endpoints for the account passed under
 * SelectedAccount, which Initialize stores after the base initialization has run.
 */
using Domain.Base.Services;
using Domain.Concreto.Models;
using LibraryShared.Classes.Dependencies;
using LibraryShared.ViewModels.Pages.MyQueries.WalletStatus;
using Prism.Navigation;

namespace LibraryShared.Concret.ViewModels.Pages.MyQueries.WalletStatus
{
    public class ConcretWalletExportPageViewModel : WalletExportPageViewModelBase
    {

        /// <summary>
        /// Both endpoints put the trimmed client code in the query string, so a code of " 123 "
        /// ends in clientCode=123. Reading either one throws if AccountSelected is not an
        /// AccountModel or its ClientCode is null.
        /// </summary>
        protected override string PDFEndPoint => $"col/cement/general//api/financial/GenerateReport?clientCode={((AccountModel)AccountSelected).ClientCode.Trim()}";

        protected override string XLSEndPoint => $"col/cement/general//api/financial/ExcelStatementAccounts?clientCode={((AccountModel)AccountSelected).ClientCode.Trim()}";

        public ConcretWalletExportPageViewModel(INavigationService navigationService, IFileService fileService, IUtilService utilService) : base(navigationService, fileService, utilService) { }

        public override void Initialize(INavigationParameters parameters)
        {
            base.Initialize(parameters);
            if (parameters.TryGetValue("SelectedAccount", out AccountModel account))
            {
                AccountSelected = account;
            }
        }

    }
}

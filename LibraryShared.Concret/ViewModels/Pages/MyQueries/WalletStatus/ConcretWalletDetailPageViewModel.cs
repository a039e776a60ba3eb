/*
 * Loads the wallet detail for the account received through navigation. ImplementOnNavigatedTo
 * stores that account in AccountSelected, and GetWalletDetail later reads its client and child
 * codes, adds the stored NIT, sends the request to the financial service and maps the response
 * onto a WalletDetailViewModel. GetWalletDetail therefore needs AccountSelected to hold an
 * AccountModel first: another type fails the cast, and a null account fails when ClientCode is
 * read.
 */
using AutoMapper;
using Common.Base.Dependencies.Mapper;
using Common.Base.Dependencies.Preferences;
using Domain.Concreto.Models;
using Domain.Concreto.Models.Financial;
using Domain.Concreto.Services;
using LibraryShared.ViewModels.Domain.WalletStatus;
using LibraryShared.ViewModels.Pages.MyQueries.WalletStatus;
using Prism.Navigation;
using System.Threading.Tasks;

namespace LibraryShared.Concret.ViewModels.Pages.MyQueries.WalletStatus
{
    public class ConcretWalletDetailPageViewModel : WalletDetailPageViewModelBase
    {
        private readonly IFinancialService _financialService;
        /// <summary>
        /// Supplies the NIT read on each detail request.
        /// </summary>
        private readonly IUserPreferencesDependency _userPreferences;
        private readonly IMapper _mapper;

        /// <summary>
        /// Accounts in this module are never treated as massive clients.
        /// </summary>
        public override bool IsMasiveClient => false;

        public ConcretWalletDetailPageViewModel(
            INavigationService navigationService,
            IMapperDependency mapperDependency,
            IFinancialService financialService,
            IUserPreferencesDependency userPreferences)
            : base(navigationService)
        {
            _financialService = financialService;
            _userPreferences = userPreferences;
            // The mapper is fetched once here and reused for every GetWalletDetail call.
            _mapper = mapperDependency.GetMapper();
        }

        public override void ImplementOnNavigatedTo(INavigationParameters parameters)
        {
            // AccountSelected keeps its previous value when no AccountModel is passed.
            if (parameters.TryGetValue("SelectedAccount", out AccountModel account))
            {
                AccountSelected = account;
            }
        }

        public override async Task<WalletDetailViewModel> GetWalletDetail()
        {
            // The account supplies both codes, while the NIT is read from stored user preferences
            // rather than from the account.
            PurseRequestModel consultPurseRequest = new PurseRequestModel()
            {
                ClientCode = ((AccountModel)AccountSelected).ClientCode,
                WorkCode = ((AccountModel)AccountSelected).ChildCode,
                Nit = _userPreferences.GetStoredStringValue(Constants.Base.GlobalConfig.CURRENT_NIT)
            };

            var response = await _financialService.ConsultPurseAsync(consultPurseRequest);

            // Returns whatever the mapper builds from the response, with no further changes in
            // this class.
            return _mapper.Map<WalletDetailViewModel>(response);
        }

    }
}

/*
 * Loads the advance payments for the account chosen on the wallet status page. GetAccountSelected
 * reads the account from the SelectedAccount navigation parameter. GetAdvancesList sends that
 * account's client and child codes to the financial service and maps the response to
 * WalletAdvanceViewModel items.
 */
using AutoMapper;
using Common.Base.Dependencies.Mapper;
using Domain.Concreto.Models;
using Domain.Concreto.Models.Financial;
using Domain.Concreto.Services;
using LibraryShared.ViewModels.Domain.WalletStatus;
using LibraryShared.ViewModels.Pages.MyQueries.WalletStatus;
using Prism.Navigation;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace LibraryShared.Concret.ViewModels.Pages.MyQueries.WalletStatus
{
    public class ConcretWalletAdvancePageViewModel : WalletAdvancePageViewModelBase
    {
        private readonly IFinancialService _financialService;
        private readonly IMapper _mapper;

        public ConcretWalletAdvancePageViewModel(
            INavigationService navigationService,
            IMapperDependency mapperDependency,
            IFinancialService financialService)
            : base(navigationService)
        {
            _financialService = financialService;
            _mapper = mapperDependency.GetMapper();
        }

        protected override void GetAccountSelected(INavigationParameters parameters)
        {
            // When the parameter is missing or is not an AccountModel, AccountSelected is left as
            // it was.
            if (parameters.TryGetValue("SelectedAccount", out AccountModel account))
                AccountSelected = account;
        }

        protected override async Task<List<WalletAdvanceViewModel>> GetAdvancesList()
        {
            // AccountSelected must be an AccountModel here. The as cast yields null for anything
            // else, and reading ClientCode from null throws.
            AdvanceRequestModel request = new AdvanceRequestModel()
            {
                ClientCode = (AccountSelected as AccountModel).ClientCode,
                WorkCode = (AccountSelected as AccountModel).ChildCode
            };

            var advanceResponse = await _financialService.ConsultAdvanceAsync(request);

            return _mapper.Map<List<WalletAdvanceViewModel>>(advanceResponse);
        }
    }
}

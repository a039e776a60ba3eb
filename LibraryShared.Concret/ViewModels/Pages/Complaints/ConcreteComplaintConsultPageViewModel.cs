/*
 * Backs the complaint history screen for one account. OnNavigatedTo takes the account passed under
 * SelectedAccount, stores it in Address and records a tracking event. GetComplaintList then builds
 * a filter from that account, the complaint id and the date filters, calls the complaints service
 * and maps the results to item view models for the list. GetProyets supplies the accounts to
 * choose from, and GoToNewComplaint opens the page for filing a new complaint.
 */
using AutoMapper;
using Common.Base.Dependencies.Mapper;
using Common.Base.Dependencies.Preferences;
using Domain.Concreto.Models;
using Domain.Concreto.Models.Complaints.Request;
using Domain.Concreto.Models.Complaints.Response;
using Domain.Concreto.Services;
using LibraryConsult.Concret.Utils.DataParty;
using LibraryShared.Classes.Helpers;
using LibraryShared.Enums;
using LibraryShared.ViewModels.Domain.Complaint;
using LibraryShared.ViewModels.Pages;
using Prism.Navigation;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace LibraryShared.Concret.ViewModels.Pages.Complaints{
    public class ConcreteComplaintConsultPageViewModel :ComplaintConsultPageViewModel
    {
        private IUserPreferencesDependency _userPreferences;
        private IAccountService _accountService;
        private IComplaintsService _complaintsService;
        private IMapper _mapper;
        /// <summary>
        /// Holds the selected account as an object. GetFilterModel casts it back to AccountModel,
        /// so a value of any other type makes that cast throw.
        /// </summary>
        private object _address;
        private string _complaintId;


        public override string ProjectTitle => "Proyecto";
        public override object Address { get => _address; set => SetProperty(ref _address, value); }
        public override string ComplaintId { get => _complaintId; set => SetProperty(ref _complaintId, value); }

        public ConcreteComplaintConsultPageViewModel(INavigationService navigationService
            , IMapperDependency mapperDependency
            , IUserPreferencesDependency userPreferences
            , IAccountService accountService
            , IComplaintsService complaintsService) :base(navigationService)
        {
            _userPreferences = userPreferences;
            _accountService = accountService;
            _complaintsService = complaintsService;
            _mapper = mapperDependency.GetMapper();
        }
        public override void OnNavigatedTo(INavigationParameters parameters){
            base.OnNavigatedTo(parameters);
            // Without an AccountModel under SelectedAccount, Address keeps its previous value and
            // no tracking event is sent.
            if (parameters.TryGetValue("SelectedAccount", out AccountModel account))
            {
                Address = account;
                DataPartyHelper.TrackingDataParty(MasterPageEnum.C
                , "ConcreteComplaintConsultPage"
                , "RECLAMOS"
                , DataPartyAccountUtil.GetDataPartyAccountModel(account));
            }
        }
        public override async Task<ObservableCollection<ComplaintHistoryItemViewModel>> GetComplaintList()
        {
            ComplaintsHistoryRequestModel historyRequest = GetFilterModel();
            List<ComplaintHistoryResponseModel> complaintHistories = await _complaintsService.GetComplaintHistory(historyRequest);
            ObservableCollection<ComplaintHistoryResponseModel> complaintHistoriesCollection = new ObservableCollection<ComplaintHistoryResponseModel>(complaintHistories);

            return _mapper.Map<ObservableCollection<ComplaintHistoryItemViewModel>>(complaintHistoriesCollection);
        }
        public override async Task<List<object>> GetProyets()
        {
            var accounts = await _accountService.GetAccounts();
            // Each account is cast to object for the base class. Unlike the queries page, no
            // whole-company entry is prepended.
            return accounts.Cast<object>().ToList();
        }

        /// <summary>
        /// A null Address gives null account and client ids. An empty ComplaintId is sent as null
        /// so it does not filter. Each date filter is formatted as a four-digit year, two-digit
        /// month and two-digit day joined by dashes, or left null when unset.
        /// </summary>
        private ComplaintsHistoryRequestModel GetFilterModel()
        {
            return new ComplaintsHistoryRequestModel()
            {
                AccountId = ((AccountModel)Address)?.ChildCode,
                ClientId = ((AccountModel)Address)?.ChildCode,
                ComplaintId = string.IsNullOrEmpty(ComplaintId) ? null : ComplaintId,
                StartDate = InitialDateFilter?.ToString("yyyy-MM-dd"),
                EndDate = EndDateFilter?.ToString("yyyy-MM-dd"),
            };
        }

        protected override async void GoToNewComplaint()
        {
            // The name is relative, so the new complaint page is pushed onto the current stack.
            await this.NavigationService.NavigateAsync("ConcreteNewComplaintPage");
        }
    }
}

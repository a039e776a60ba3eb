/*
 * Supplies the concrete-business version of the new-complaint screen on top of a shared base view
 * model. Initialize loads the product list behind a loading indicator and goes back if that fails.
 * OnNavigatedTo stores an account or a complaint subject when they come back as navigation
 * parameters. The protected overrides fetch accounts as projects, then categories for the current
 * Product, then subjects for Product and Category. SendComplaint turns the stored account, subject
 * and form fields into a request and returns a confirmation text with the new complaint id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Domain.Concreto.Models;
using Domain.Concreto.Models.Complaints.Request;
using Domain.Concreto.Models.Complaints.Response;
using Domain.Concreto.Services;
using LibraryConsult.Concret.Utils.DataParty;
using LibraryShared.Classes.Helpers;
using LibraryShared.Enums;
using LibraryShared.ViewModels.Pages.Complaints;
using Prism.Navigation;

namespace LibraryShared.Concret.ViewModels.Pages.Complaints
{
    public class ConcreteNewComplaintPageViewModel : NewComplaintPageViewModel
    {
        #region -- Private Attributes --
        private readonly IComplaintsService _complaintsService;
        private readonly IAccountService _accountService;
        #endregion
        
        #region -- Public Properties --
        /// <summary>
        /// Typed as object to satisfy the base class; here it holds an AccountModel, set in
        /// OnNavigatedTo and cast back in SendComplaint.
        /// </summary>
        public override object AddressProject { get; set; }
        public override object Subject { get; set; }
        public override string ProjectType => "Proyecto";
        #endregion
        
        #region -- Constructors --
        public ConcreteNewComplaintPageViewModel(INavigationService navigationService,
                                                 IComplaintsService complaintsService,
                                                 IAccountService accountService) : base(navigationService)
        {
            _complaintsService = complaintsService;
            _accountService = accountService;
        }
        #endregion
        
        #region -- Public Method --
        /// <summary>
        /// Being async void, callers cannot await it, so Products may still be empty right after
        /// Initialize returns.
        /// </summary>
        public override async void Initialize(INavigationParameters parameters)
        {
            base.Initialize(parameters);
            try
            {
                // Disposing the indicator closes it whether the call completes or throws, before
                // the catch block runs.
                using (LoadingComponent.Show())
                {
                    Products = await _complaintsService.GetProducts();
                }
            }
            catch (Exception ex)
            {
                // Navigation back starts without being awaited, and the exception is handled
                // afterwards.
                NavigationService.GoBackAsync();
                await ExceptionHelper.Handle(ex, this);
            }
        }
        
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            // Nothing changes unless the key is present with an AccountModel value; tracking is
            // recorded only on an account selection.
            if (parameters.TryGetValue("SelectedAccount", out AccountModel account))
            {
                AddressProject = account;
                DataPartyHelper.TrackingDataParty(MasterPageEnum.Content, 
                                                  "ConcreteComplaintConsultPage",
                                                  "RECLAMOS",
                                                  DataPartyAccountUtil.GetDataPartyAccountModel(account));
            }
            if(parameters.TryGetValue("SubjectSelected", out ComplaintSubjectResponseModel subject))
            {
                Subject = subject;
            }
        }
        #endregion

        #region -- Protected Methods --
        protected override async Task<List<object>> GetProjects()
        {
            var accounts = await _accountService.GetAccounts();
            // The explicit Cast is needed because a List of accounts cannot be returned as a List
            // of object.
            return accounts.Cast<object>().ToList();
        }
        
        protected override async Task<List<string>> GetCategory()
        {
            return await _complaintsService.GetComplaintCategories(Product);
        }
        
        protected override async Task<List<object>> GetSubject()
        {
            // Subjects depend on both the current Product and Category, so both should be chosen
            // first.
            var subject = await _complaintsService.GetComplaintSubjects(Product, Category);
            return subject.Cast<object>().ToList();
        }

        protected override async Task<string> SendComplaint()
        {
            // Both ids take ChildCode; a null AddressProject yields null ids, while Subject must
            // be set or reading its id throws.
            var complaintRequest = new ConfirmComplaintRequestModel
            {
                AccountId = ((AccountModel)AddressProject)?.ChildCode,
                ClientId = ((AccountModel)AddressProject)?.ChildCode,
                ComplaintReasonId = ((ComplaintSubjectResponseModel)Subject).ComplaintSubjectId,
                Detail = ComplaintMessage.Value,
                PhoneNumber = Phone.GetValue(),
                Email = MailField.GetValue()
            };

            var complaintResponse = await _complaintsService.ConfirmNewComplaint(complaintRequest);

            // The returned Spanish text embeds ComplaintId from the service response.
            return $"Se ha registrado el reclamo exitosamente, su código de reclamo es: {complaintResponse.ComplaintId}";
        }
        #endregion
    }
}

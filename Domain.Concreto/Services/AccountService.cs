/*
 * Keeps the local account list in step with the web service and tracks which account is selected.
 * GetAccounts first runs SyncAccounts, which fetches the accounts for the current NIT using the
 * stored token, replaces the local table and records an update date, and then reads the ordered
 * local list. The other lookups query only the local table and map entities to models. The
 * selected account is kept in a static field, so every instance shares it. Logout clears the
 * selection together with the local accounts, the local orders and the stored order information.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using AutoMapper;
using Base.Infraestructure.Repositories.Data;
using Common.Base.Dependencies.Preferences;
using Common.Base.Exceptions;
using Common.Base.Helper;
using Common.Concreto.Exceptions;
using Constants.Base;
using Domain.Base.Models.PortalLogin;
using Domain.Base.Services.PortalLogin;
using Domain.Concreto.Models;
using Infraestructure.Base.Repositories.Data;
using Infraestructure.Base.Repositories.WS;
using Infraestructure.Concreto.DTO;
using Infraestructure.Concreto.Entities;
using Infraestructure.Concreto.Repositories.Data;
using Infraestructure.Concreto.Repositories.WS;

namespace Domain.Concreto.Services
{
    public class AccountService : IAccountService
    {
        private ITokenRepository _tokenRepository;
		private IWsAccountRepository _wsAccountRepository;
		private IAccountRepository _accountRepository;
        private IUserRepository _userRepo;
		private IMapper _mapper;
		private IUserPreferencesDependency _preferences;
        private IOrderConcretoRepository _orderConcretoRepository;
        private IWSUserRepository _wsUserRepository;
        private IUpdateDatesService _updateDatesService;

		public AccountService(
            IWsAccountRepository wsAccountRepository, 
            IAccountRepository accountRepository,
            IUserRepository userRepo,
            ITokenRepository tokenRepository,
            IOrderConcretoRepository orderConcretoRepository,
            Common.Base.Dependencies.Mapper.IMapperDependency mapperDependency,
            IUserPreferencesDependency preferences,
            IWSUserRepository wsUserRepository,
            IUpdateDatesService updateDatesService)
		{
			_wsAccountRepository = wsAccountRepository;
			_accountRepository = accountRepository;
            // The mapper is fetched once here and reused by every mapping call in the class.
            _mapper = mapperDependency.GetMapper();
            _userRepo = userRepo;
            _preferences = preferences;
            _tokenRepository = tokenRepository;
            _orderConcretoRepository = orderConcretoRepository;
            _wsUserRepository = wsUserRepository;
            _updateDatesService = updateDatesService;
        }

        /// <summary>
        /// Static, so a selection made through one instance is seen by every instance until
        /// SetSelectedAccount or Logout changes it.
        /// </summary>
        private static AccountModel _selectedAccount;
        public void SetSelectedAccount(AccountModel account)
        {
            _selectedAccount = account;
        }

        public AccountModel GetSelectedAccount() => _selectedAccount;

        public AccountModel GetAccountByCode(string code)
        {
            return _mapper.Map<AccountModel>(_accountRepository.GetAccountByCode(code));
        }

        public async Task<List<AccountModel>> GetAccounts()
        {
            // Any exception from the sync propagates, so no list is returned when the sync fails.
            // When the sync is skipped, the existing local rows are returned.
            await SyncAccounts();
            List<AccountEntity> accounts = _accountRepository.GetAllOrdered();
            return _mapper.Map<List<AccountModel>>(accounts);
        }

        public int GetTotal(string term, bool searchingFavorites = false, bool isLetter = false)
        {
            return _accountRepository.GetTotal(term, searchingFavorites, isLetter);
        }

        public AccountModel GetByPosition(string term, int index, bool searchingFavorites = false, bool isLetter = false)
        {
            return _mapper.Map<AccountModel>(_accountRepository.GetByPosition(term, index, searchingFavorites, isLetter));
        }

        public AccountModel GetFromAllByPosition(string term, int index, bool isLetter = false)
        {
            return _mapper.Map<AccountModel>(_accountRepository.GetFromAllByPosition(term, index, isLetter));
        }

        public int GetCount()
        {
            return _accountRepository.GetCount();
        }

        public void Logout()
        {
            // Resets the per-user state held by this service: the shared selection, both local
            // tables, and the stored order information, which is set to an empty string rather
            // than removed.
            _selectedAccount = null;
            _accountRepository.DeleteAll();
            _orderConcretoRepository.DeleteAll();
            _preferences.StoreStringValue(GlobalConfig.ORDER_INFORMATION, string.Empty);
        }

        private static DateTime _lastSync = DateHelper.ConvertFromUnixSecondsTimestamp(0);
        
        private async Task SyncAccounts()
        {
            try
            {
                // When the update-date check returns true for the account list, the sync is
                // skipped and the caller reads the existing local rows.
                if (_updateDatesService.ValidateUpdateDate(Common.Base.Enum.UpdateDatesEnum.AccountList))
                    return;
                
                var currentUser = _userRepo.GetCurrentUser();

                // Without a current user there is nothing to query, so the method returns quietly
                // and the local list stays as it is.
                if (currentUser == null)
                    return;

                var nit = _preferences.GetStoredStringValue(GlobalConfig.CURRENT_NIT);
                // A non-empty stored NIT replaces the user's own NIT for this request; an empty or
                // missing value keeps the user's NIT.
                if (!string.IsNullOrEmpty(nit))
                {
                    currentUser.Nit = nit;
                }

                string token = _tokenRepository.GetTokenConcreto();

                var accounts = await _wsAccountRepository.GetAccountsAsync(token, currentUser.Nit);
                // An empty list from the service raises a controlled error carrying a message for
                // the user, before the local table is touched, so the existing local accounts
                // survive.
                if (accounts != null && accounts.Count == 0)
                {
                    throw new WsControlledErrorException(
                        " Por favor comúnicate con la línea de atención al cliente.",
                        " No tienes proyectos asociados en nuestro portal de concreto.");
                }

                List<AccountEntity> accountEntities = _mapper.Map<List<AccountEntity>>(accounts);

                // Deleting before inserting replaces the whole local list, so accounts the service
                // no longer returns disappear locally.
                _accountRepository.DeleteAll();

                _accountRepository.Insert(accountEntities);

                // The update date is recorded after the local replace, so a failure in mapping or
                // insert leaves the list due for the next sync.
                _updateDatesService.InsertOrUpdate(new UpdateDateModel()
                {
                    Date = DateTime.UtcNow,
                    UpdateDate = (int)Common.Base.Enum.UpdateDatesEnum.AccountList,
                });
            }
            catch (GeneralException e)
            {
				// GeneralException types reach the caller as they are, without the LAST_SYNC reset
				// done for other failures.
				throw e;
            }
			catch (Exception ex)
			{
				// Any other failure resets the stored LAST_SYNC value to the Unix epoch in
				// round-trip ("O") format and is rethrown as a SyncErrorException that carries
				// only the original message.
				_preferences.StoreStringValue(GlobalConfig.LAST_SYNC, DateHelper.ConvertFromUnixSecondsTimestamp(0).ToString("O"));
				throw new SyncErrorException(ex.Message);
			}
        }
    }
}

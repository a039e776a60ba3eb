/*
 * Contract for account selection and lookup. It holds the selected account, finds one by code, and
 * counts and indexes search results by term with favorite and letter options. It also loads all
 * accounts asynchronously and logs out.
 */
using Domain.Concreto.Models;

using System.Collections.Generic;
using System.Threading.Tasks;

namespace Domain.Concreto.Services
{
    public interface IAccountService
    {
        void SetSelectedAccount(AccountModel account);
        AccountModel GetSelectedAccount();
        AccountModel GetAccountByCode(string codigo);
        int GetTotal(string term, bool searchingFavorites = false, bool isLetter = false);
        AccountModel GetByPosition(string term, int index, bool searchingFavorites = false, bool isLetter = false);
        AccountModel GetFromAllByPosition(string term, int index, bool isLetter = false);
        Task<List<AccountModel>> GetAccounts();
        int GetCount();
        void Logout();
    }
}

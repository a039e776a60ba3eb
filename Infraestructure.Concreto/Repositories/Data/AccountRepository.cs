/*
 * Reads and writes the locally stored project accounts through LocalDatabase. Every search loads
 * the whole table, sorts it by WorkName in memory and then filters it. GetTotal and GetByPosition
 * therefore each rerun the full query, and they agree on positions only while the table stays
 * unchanged between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Infraestructure.Base.Repositories.Data;
using Infraestructure.Concreto.Entities;

namespace Infraestructure.Concreto.Repositories.Data
{
    /// <summary>
    /// Proyectos del cliente en la base de datos local, ordenados por nombre de obra. Un término
    /// busca en el nombre y el código del proyecto; con isLetter, los nombres que empiezan por él.
    /// </summary>
    public class AccountRepository : IAccountRepository
    {
        public AccountEntity GetAccountByCode(string code)
        {
            // Returns the first account whose code equals the given one, or null when none
            // matches.
            return LocalDatabase.For<AccountEntity>().Table<AccountEntity>().FirstOrDefault(account => account.ChildCode == code);
        }

        public List<AccountEntity> GetAllOrdered()
        {
            return LocalDatabase.For<AccountEntity>().Table<AccountEntity>().ToList().OrderBy(account => account.WorkName).ToList();
        }

        public int GetTotal(string term, bool searchingFavorites, bool isLetter)
        {
            return Search(term, searchingFavorites, isLetter).Count;
        }

        public AccountEntity GetByPosition(string term, int index, bool searchingFavorites, bool isLetter)
        {
            // Past the end of the list, ElementAtOrDefault returns null instead of throwing.
            return Search(term, searchingFavorites, isLetter).ElementAtOrDefault(index);
        }

        public AccountEntity GetFromAllByPosition(string term, int index, bool isLetter)
        {
            // Same as GetByPosition with the favorites filter turned off.
            return Search(term, false, isLetter).ElementAtOrDefault(index);
        }

        public int GetCount()
        {
            return LocalDatabase.For<AccountEntity>().Table<AccountEntity>().Count();
        }

        public void Insert(List<AccountEntity> accounts)
        {
            LocalDatabase.For<AccountEntity>().InsertAll(accounts);
        }

        public void DeleteAll()
        {
            LocalDatabase.For<AccountEntity>().DeleteAll<AccountEntity>();
        }

        private List<AccountEntity> Search(string term, bool searchingFavorites, bool isLetter)
        {
            // A null term becomes empty, and an empty term matches every account, because
            // StartsWith and IndexOf both accept it.
            term = term ?? string.Empty;
            // Example with term "to": with isLetter, "Torre Norte" matches and "Altos" does not;
            // without it both match, as does any account whose ChildCode contains "to", ignoring
            // case.
            return GetAllOrdered()
                .Where(account => !searchingFavorites || account.IsFavorite)
                .Where(account => isLetter
                    ? (account.WorkName ?? string.Empty).StartsWith(term, StringComparison.OrdinalIgnoreCase)
                    : (account.WorkName ?? string.Empty).IndexOf(term, StringComparison.OrdinalIgnoreCase) >= 0
                      || (account.ChildCode ?? string.Empty).IndexOf(term, StringComparison.OrdinalIgnoreCase) >= 0)
                .ToList();
        }
    }
}

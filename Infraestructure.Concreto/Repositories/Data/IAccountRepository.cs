/*
 * Access to the stored project accounts: lookup by code, the full list by work name, access by
 * position within a search, a count, and bulk insert and delete.
 */
using System.Collections.Generic;
using Infraestructure.Concreto.Entities;

namespace Infraestructure.Concreto.Repositories.Data
{
    /// <summary>
    /// Proyectos (cuentas) del cliente guardados localmente.
    /// </summary>
    public interface IAccountRepository
    {
        AccountEntity GetAccountByCode(string code);

        List<AccountEntity> GetAllOrdered();

        int GetTotal(string term, bool searchingFavorites, bool isLetter);

        AccountEntity GetByPosition(string term, int index, bool searchingFavorites, bool isLetter);

        AccountEntity GetFromAllByPosition(string term, int index, bool isLetter);

        int GetCount();

        void Insert(List<AccountEntity> accounts);

        void DeleteAll();
    }
}

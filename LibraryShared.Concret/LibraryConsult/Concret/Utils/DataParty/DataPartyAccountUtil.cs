/*
 * Builds the tracking payload for an account. GetDataPartyAccountModel copies trimmed account
 * fields into a new DataPartyAccountModel, sets the fields the account does not supply to empty
 * strings, and attaches the extra-information dictionary with the expiration date added.
 */
using Domain.Base.Models.DataParty;
using Domain.Concreto.Models;
using System.Collections.Generic;

namespace LibraryConsult.Concret.Utils.DataParty
{
    public static class DataPartyAccountUtil
    {
        public static DataPartyAccountModel GetDataPartyAccountModel(AccountModel accountModel = null, Dictionary<string, string> aditionalInfo = null)
        {
            DataPartyAccountModel dataParty = new DataPartyAccountModel();

            // With a null account the model keeps its defaults and the supplied dictionary is
            // ignored.
            if (accountModel is not null)
            {
                dataParty.AdvisorCode = accountModel.AdvisorCode?.Trim() ?? string.Empty;
                dataParty.AdvisorName = string.Empty;
                dataParty.CityProject = accountModel.City?.Trim() ?? string.Empty;
                dataParty.CustomerCode = accountModel.ClientCode?.Trim() ?? string.Empty;
                dataParty.CustomerName = accountModel.CustomerName?.Trim() ?? string.Empty;
                dataParty.ProjectName = accountModel.WorkName?.Trim() ?? string.Empty;
                dataParty.AccountBussinesType = string.Empty;
                dataParty.ZoneProjectName = accountModel.Zone?.Trim() ?? string.Empty;
                dataParty.ProjectCode = accountModel.ChildCode?.Trim() ?? string.Empty;
                dataParty.ZoneProjectCode = string.Empty;
                dataParty.PostalCode = string.Empty;
                dataParty.DirectionProject = accountModel.JobAddress?.Trim() ?? string.Empty;
                // The caller's dictionary is used as is, not copied, so the expiration date is
                // added to it in place. It must not already hold ExpirationDate, because Add
                // throws on a duplicate key.
                dataParty.AditionalInformation =  aditionalInfo ?? new Dictionary<string, string>();
                dataParty.AditionalInformation.Add("ExpirationDate", accountModel.ExpirationDate?.Trim() ?? string.Empty);

            }

            return dataParty;
        }

    }
}

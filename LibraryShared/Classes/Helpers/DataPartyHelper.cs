using System;
using Domain.Base.Models.DataParty;
using Domain.Base.Models.Request;
using Domain.Base.Services;
using Domain.Base.Services.PortalLogin;
using LibraryShared.Enums;
using Prism;

namespace LibraryShared.Classes.Helpers
{
    /// <summary>
    /// Registra en el servicio de analítica de clientes la página que el usuario abre.
    /// </summary>
    public static class DataPartyHelper
    {
        public static async void TrackingDataParty(MasterPageEnum module, string page, string section, DataPartyAccountModel account)
        {
            try
            {
                var container = PrismApplicationBase.Current.Container;
                var user = container.Resolve<IUserPortalLoginService>().GetUser();
                await container.Resolve<IDataPartyService>().DataPartySendData(new DataPartyRequestModel
                {
                    Email = user?.Email,
                    Nit = user?.Nit,
                    Module = module.ToString(),
                    Page = page,
                    Section = section,
                    Date = DateTime.Now,
                    Account = account
                });
            }
            catch (Exception e)
            {
                // The tracking never interrupts the screen that asked for it.
                Console.Error.WriteLine($"DataParty: {e.Message}");
            }
        }
    }
}

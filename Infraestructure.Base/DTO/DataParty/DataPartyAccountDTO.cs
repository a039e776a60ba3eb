/*
 * String fields plus a dictionary for anything without a dedicated field; nothing here validates
 * or initializes a value.
 */
using System.Collections.Generic;

namespace Infraestructure.Base.DTO.DataParty
{
    /// <summary>
    /// Cuenta (cliente y obra) a la que se refiere un evento de uso.
    /// </summary>
    public class DataPartyAccountDTO
    {
        public string AdvisorCode { get; set; }
        public string AdvisorName { get; set; }
        public string CityProject { get; set; }
        public string CustomerCode { get; set; }
        public string CustomerName { get; set; }
        public string ProjectName { get; set; }
        public string ProjectCode { get; set; }
        public string AccountBussinesType { get; set; }
        public string ZoneProjectName { get; set; }
        public string ZoneProjectCode { get; set; }
        public string PostalCode { get; set; }
        public string DirectionProject { get; set; }
        /// <summary>
        /// This dictionary has no initializer, so it is null until assigned, and its keys and
        /// values are free text.
        /// </summary>
        public Dictionary<string, string> AditionalInformation { get; set; }
    }
}

/*
 * Holds a contact request: ids for the request and contact type, the requester's contact data, a
 * message title with key/value variables, account strings and an estimated time.
 */
using System;
using System.Collections.Generic;

namespace Domain.Base.Models.Utils
{
    public class RequestContactModel
    {
        public int ContactRequestId { get; set; }
        public int ContactTypeId { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public string Address { get; set; }
        public string Description { get; set; }
        public string MessageTitle { get; set; }
        public List<MessageVariableModel> MessageVariables { get; set; }
        public List<string> Accounts { get; set; }
        public DateTime EstimateTime { get; set; }
    }
}

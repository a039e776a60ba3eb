/*
 * One complaint record in a history reply. Order and creation dates are DateTime, while EditDate
 * stays text. Reason id, reason and subject appear both flat and inside the nested ComplaintReason
 * object, and nothing here keeps the two in step.
 */
using System;

namespace Domain.Concreto.Models.Complaints.Response
{ 
    public class ComplaintHistoryResponseModel 
    {
        public string ComplaintId {get;set;}

        public string AccountId { get; set; }

        public string ClientId { get; set; }

        public string OrderNumber { get; set; }

        public DateTime OrderDate { get; set; }

        public DateTime CreateDate { get; set; } 

        public string EditDate { get; set; }

        public string Detail { get; set; }

        public string ComplaintOrigin {get;set;}

        public int ComplaintReasonId { get; set; }

        public string PhoneNumber { get; set; }

        public string ComplaintStatus { get; set; }

        public string Email { get; set; }

        public string Reason { get; set; }

        public string Subject { get; set; }

        public ComplaintReasonModel ComplaintReason { get; set; }
    }
}

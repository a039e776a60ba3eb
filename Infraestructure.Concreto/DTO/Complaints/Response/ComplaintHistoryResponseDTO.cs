/*
 * Describes one complaint of the history; OrderDate and CreateDate are parsed into DateTime, while
 * EditDate stays text.
 */
using System;

namespace Infraestructure.Concreto.DTO.Complaints.Response
{
    /// <summary>
    /// A complaint of the history with its reason.
    /// </summary>
    public class ComplaintHistoryResponseDTO
    {
        public string ComplaintId { get; set; }
        public string AccountId { get; set; }
        public string ClientId { get; set; }
        public string OrderNumber { get; set; }
        public DateTime OrderDate { get; set; }
        public DateTime CreateDate { get; set; }
        public string EditDate { get; set; }
        public string Detail { get; set; }
        public string ComplaintOrigin { get; set; }
        /// <summary>
        /// Numeric reason id; ComplaintReason below holds a full reason record that carries its own
        /// ComplaintReasonId with product and category.
        /// </summary>
        public int ComplaintReasonId { get; set; }
        public string PhoneNumber { get; set; }
        public string ComplaintStatus { get; set; }
        public string Email { get; set; }
        public string Reason { get; set; }
        public string Subject { get; set; }
        public ComplaintReasonDTO ComplaintReason { get; set; }
    }
}

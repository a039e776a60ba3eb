/*
 * Complaint consult page that reuses the shared complaint page unchanged.
 */
namespace LibraryShared.Concret.Views.Pages.Complaints{
    public class ConcreteComplaintConsultPage :LibraryShared.Views.Pages.Complaints.ComplaintConsultPage{

        public ConcreteComplaintConsultPage() :base(){

        }
    }
}

/*
 * New complaint page that reuses the shared new complaint page unchanged.
 */
namespace LibraryShared.Concret.Views.Pages.Complaints{
    public class ConcreteNewComplaintPage : LibraryShared.Views.Pages.Complaints.NewComplaintPage{
        public ConcreteNewComplaintPage() :base() { }
    }
}

/*
 * Queries home page that inherits the shared base page without changes.
 */
namespace LibraryShared.Concret.Views.Pages.MyQueries
{
    public class ConcretMyQueriesPage : LibraryShared.Views.Pages.MyQueries.MyQueriesHomePageBase
    {
        public ConcretMyQueriesPage() : base() { }
    }
}

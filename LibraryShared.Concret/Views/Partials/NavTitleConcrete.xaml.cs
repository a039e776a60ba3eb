/*
 * Title bar view whose layout InitializeComponent loads from its markup.
 */
using Xamarin.Forms;

namespace LibraryShared.Concret.Views.Partials
{
    public partial class NavTitleConcrete : ContentView
    {
	    public NavTitleConcrete ()
	    {
		    this.InitializeComponent ();
	    }
	}
}

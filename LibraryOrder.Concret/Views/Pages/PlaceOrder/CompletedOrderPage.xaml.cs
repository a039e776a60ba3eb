/*
 * Compiled XAML page code-behind that, on disappearing, shows its stored parent page again when
 * one is held.
 */
using Xamarin.Forms.Xaml;

namespace LibraryOrder.Concret.Views.Pages.PlaceOrder
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CompletedOrderPage
    {
	    private Xamarin.Forms.Page _parentPage;

	    public CompletedOrderPage()
	    {
		    InitializeComponent();
	    }

	    protected override void OnDisappearing() 
	    {
            base.OnDisappearing();

            // With no parent page held, only the base disappearing handling runs.
            if (_parentPage == null) 
                return;

		    _parentPage.IsVisible = true;
	    }
    }
}

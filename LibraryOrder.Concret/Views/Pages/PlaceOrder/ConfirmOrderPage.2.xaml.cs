namespace LibraryOrder.Concret.Views.Pages.PlaceOrder
{
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    public partial class ConfirmOrderPage : ContentPage
    {
    }
}

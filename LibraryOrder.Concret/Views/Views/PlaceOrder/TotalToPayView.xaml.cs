/*
 * Shows an order total. The Total string is copied as given into the `total` label, with no
 * formatting or parsing.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Runtime.CompilerServices;
using System;

namespace LibraryOrder.Concret.Views.Views.PlaceOrder
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TotalToPayView : ContentView
	{
		public static readonly BindableProperty TotalProperty = BindableProperty.Create(nameof(Total), typeof(string), typeof(TotalToPayView), string.Empty, BindingMode.OneWay);

		public TotalToPayView()
		{
			InitializeComponent();
		}

		public string Total
		{
			get => (string)GetValue(TotalProperty);
			set 
			{
				// Ordinal equality skips the update when the same text is assigned again.
				if (string.Equals(Total, value, StringComparison.Ordinal)) return;
				SetValue(TotalProperty, value);
				this.OnPropertyChanged();
			}
		}

		protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			switch (propertyName)
			{
				case nameof(this.Total):
					this.total.Text = this.Total;
					break;
				default:
					base.OnPropertyChanged(propertyName);
					break;
			}
		}
	}
}

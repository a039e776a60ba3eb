/*
 * A coloured badge for the chosen date option. Setting Option runs UpdateBackgroundColor, which
 * sets both the container colour and the badge text from a fixed table.
 */
using LibraryShared.Enums;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Runtime.CompilerServices;

namespace LibraryOrder.Concret.Views.Views.PlaceOrder
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectedOrderDateOptionView : ContentView
	{
		/// <summary>
		/// The default is Agile, so the badge text and colour are set only once Option takes a
		/// different value. Until then the XAML values remain.
		/// </summary>
		public static readonly BindableProperty OptionProperty = BindableProperty.Create(nameof(Option), typeof(OptionEnum), typeof(SelectedOrderDateOptionView), OptionEnum.Agile, BindingMode.OneWay);

		public OptionEnum Option
		{
			get => (OptionEnum)GetValue(OptionProperty);
			set
			{
				if (Option == value) return;
				SetValue(OptionProperty, value);
				this.OnPropertyChanged();
			}
		}

		public SelectedOrderDateOptionView()
		{
			InitializeComponent();
		}

		protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			switch (propertyName)
			{
				case nameof(this.Option):
					this.UpdateBackgroundColor();
					break;
				default:
					base.OnPropertyChanged(propertyName);
					break;
			}
		}

		private void UpdateBackgroundColor()
		{
			// Each of the four listed values sets both colour and text. A value outside them
			// leaves the previous colour and text in place.
			switch (this.Option)
			{
				case OptionEnum.Agile:
					this.container.BackgroundColor = Color.FromHex("#2DB295");
					this.type.Text = "ÁGILE";
					break;
				case OptionEnum.Flexible:
					this.container.BackgroundColor = Color.FromHex("#3592A8");
					this.type.Text = "FLEXIBLE";
					break;
				case OptionEnum.Recommended:
					this.container.BackgroundColor = Color.FromHex("#EB6A26");
					this.type.Text = "EN REVISIÓN";
					break;
				case OptionEnum.Manual:
					this.container.BackgroundColor = Color.FromHex("#071D49");
					this.type.Text = "TU OPCIÓN";
					break;
			}
		}
	}
}

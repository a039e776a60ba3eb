/*
 * A bindable card for one delivery-date option. Each string property is copied into its own named
 * label, and Option chooses the card's background colour. Every setter goes through the
 * OnPropertyChanged override, which routes the changed property name to the matching element.
 */
using LibraryShared.Enums;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Runtime.CompilerServices;

namespace LibraryOrder.Concret.Views.Views.PlaceOrder
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OrderDateOptionView : ContentView
	{
		public static readonly BindableProperty OptionNameProperty = BindableProperty.Create(nameof(OptionName), typeof(string), typeof(OrderDateOptionView), string.Empty, BindingMode.OneWay);
		public static readonly BindableProperty HourProperty = BindableProperty.Create(nameof(Hour), typeof(string), typeof(OrderDateOptionView), string.Empty, BindingMode.OneWay);
		/// <summary>
		/// Option defaults to Agile. Setting Agile on a fresh view is not a change, so the
		/// background is never updated by code until Option takes another value, and the colour
		/// from the XAML stays.
		/// </summary>
		public static readonly BindableProperty OptionProperty = BindableProperty.Create(nameof(Option), typeof(OptionEnum), typeof(OrderDateOptionView), OptionEnum.Agile, BindingMode.OneWay);
		public static readonly BindableProperty TimeProperty = BindableProperty.Create(nameof(Time), typeof(string), typeof(OrderDateOptionView), string.Empty, BindingMode.OneWay);
		public static readonly BindableProperty TravelNumberProperty = BindableProperty.Create(nameof(TravelNumber), typeof(string), typeof(OrderDateOptionView), string.Empty, BindingMode.OneWay);

		public OrderDateOptionView()
		{
			this.InitializeComponent();
		}

		public string OptionName
		{
			get => (string)GetValue(OptionNameProperty);
			set
			{
				// An equal string, compared ordinally, returns early without touching the store or
				// the label. The same holds for the other setters.
				if (string.Equals(OptionName, value, StringComparison.Ordinal)) return;
				SetValue(OptionNameProperty, value);
				this.OnPropertyChanged();
			}
		}

		public string Hour
		{
			get => (string)GetValue(HourProperty);
			set
			{
				if (string.Equals(Hour, value, StringComparison.Ordinal)) return;
				SetValue(HourProperty, value);
				this.OnPropertyChanged();
			}
		}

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

		public string Time
		{
			get => (string)GetValue(TimeProperty);
			set
			{
				if (string.Equals(Time, value, StringComparison.Ordinal)) return;
				SetValue(TimeProperty, value);
				this.OnPropertyChanged();
			}
		}

		public string TravelNumber
		{
			get => (string)GetValue(TravelNumberProperty);
			set
			{
				if (string.Equals(TravelNumber, value, StringComparison.Ordinal)) return;
				SetValue(TravelNumberProperty, value);
				this.OnPropertyChanged();
			}
		}

		/// <summary>
		/// Names handled here update only their own element. Any other name, such as properties
		/// inherited from ContentView, goes to the base implementation.
		/// </summary>
		protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			switch (propertyName)
			{
				case nameof(this.Hour):
					this.hour.Text = this.Hour;
					break;
				case nameof(this.Option):
					this.UpdateBackgroundColor();
					break;
				case nameof(this.Time):
					this.time.Text = this.Time;
					break;
				case nameof(this.OptionName):
					this.type.Text = this.OptionName;
					break;
				case nameof(this.TravelNumber):
					this.travelnumber.Text = this.TravelNumber;
					break;
				default:
					base.OnPropertyChanged(propertyName);
					break;
			}
		}

		private void UpdateBackgroundColor()
		{
			// Only Recommended and Manual get their own colours. Agile, Flexible and any other
			// value share the default colour, so changing Option between Agile and Flexible leaves
			// the background as it is.
			this.container.BackgroundColor = Option switch
			{
				OptionEnum.Recommended => Color.FromHex("#EB6A26"),
				OptionEnum.Manual => Color.FromHex("#071D49"),
				_ => Color.FromHex("#3592A8"),
			};
		}
	}
}

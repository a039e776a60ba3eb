/*
 * A bindable panel that shows an order-placement message and switches between a normal panel and a
 * warning panel. Four bindable properties feed one OnPropertyChanged override. That override
 * rewrites the message label when Message changes, and after any property change it recomputes
 * which of the `normal` and `warning` elements is visible.
 */
using System;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LibraryOrder.Concret.Views.Views.PlaceOrder
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class InformationMessageView : ContentView
	{
		public static readonly BindableProperty IsBombProperty = BindableProperty.Create(nameof(IsBomb), typeof(bool), typeof(InformationMessageView), false, BindingMode.OneWay);
		public static readonly BindableProperty MessageProperty = BindableProperty.Create(nameof(Message), typeof(string), typeof(InformationMessageView), string.Empty, BindingMode.OneWay);
		public static readonly BindableProperty IsWaitingPlantProperty = BindableProperty.Create(nameof(IsWaitingPlant), typeof(bool), typeof(InformationMessageView), false, BindingMode.OneWay);
		public static readonly BindableProperty IsContingencyProperty = BindableProperty.Create(nameof(IsContingency), typeof(bool), typeof(InformationMessageView), false, BindingMode.OneWay);

		public bool IsBomb
		{
			get => (bool)GetValue(IsBombProperty);
			set
			{
				// An equal value returns before SetValue, so neither the property store nor the
				// handler below is touched.
				if (IsBomb == value) return;
				SetValue(IsBombProperty, value);
				this.OnPropertyChanged();
			}
		}
		public string Message
		{
			get => (string)GetValue(MessageProperty);
			set
			{
				if (string.Equals(Message, value, StringComparison.Ordinal)) return;
				SetValue(MessageProperty, value);
				this.OnPropertyChanged();
			}
		}
		public bool IsWaitingPlant
		{
			get => (bool)GetValue(IsWaitingPlantProperty);
			set 
			{
				if (IsWaitingPlant == value) return;
				SetValue(IsWaitingPlantProperty, value);
				this.OnPropertyChanged();
			}
		}

		public bool IsContingency
		{
			get => (bool)GetValue(IsContingencyProperty);
			set 
			{
				if (IsContingency == value) return;
				SetValue(IsContingencyProperty, value);
				this.OnPropertyChanged();
				
			}
		}

		public InformationMessageView()
		{
			InitializeComponent();
		}

		protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			switch (propertyName)
			{
				// The label is only recomputed here, when Message changes, so IsBomb and
				// IsContingency must already hold their final values when Message is set. For
				// example, with IsBomb true and IsContingency false the fixed text replaces
				// Message. If IsBomb becomes true after Message, the label keeps showing Message.
				case nameof(this.Message):
					this.message.Text = IsBomb && !IsContingency ? "El pedido ha sido creado exitosamente y ha quedado en estado por confirmar debido a su necesidad de bomba" : this.Message;
					break;
				default:
					base.OnPropertyChanged(propertyName);
					break;
			}

			// The null check lets this run before InitializeComponent has assigned the named
			// elements. Afterwards it runs on every property change. For example, IsBomb false and
			// IsWaitingPlant true hides `normal` and shows `warning`.
			if (this.normal != null && this.warning != null)
			{
				this.normal.IsVisible = !this.IsBomb && !this.IsWaitingPlant;
				this.warning.IsVisible = this.IsBomb || this.IsWaitingPlant;
			}
		}
	}
}

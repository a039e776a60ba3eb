/*
 * Shows a status label inside a colored frame. Setting Text, through the setter or a binding,
 * reaches OnPropertyChanged. That handler title-cases the text for display and chooses an orange
 * background for the exact value EN REVISION and dark green for anything else.
 */
using System.Globalization;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace LibraryShared.Concret.Views.Partials
{
    public partial class StatusBadgeView : ContentView
    {
        public static readonly BindableProperty TextProperty
            = BindableProperty.Create(nameof(Text), typeof(string), typeof(StatusBadgeView), string.Empty, BindingMode.TwoWay);

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set
            {
                // An ordinal match returns early, so setting the same text again raises no change.
                if (string.Equals(Text, value, System.StringComparison.Ordinal))
                    return;

                SetValue(TextProperty, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Only "Text" is handled here; base.OnPropertyChanged then runs for every property.
        /// </summary>
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            switch(propertyName)
            {
                case "Text":
                    var textInfo= new CultureInfo("en-US", false).TextInfo;
                    // Lowercasing first matters because ToTitleCase leaves all-capital words as
                    // they are. EN REVISION becomes en revision, then En Revision, then En
                    // Revisión below. A null Text shows as empty.
                    var displayText = textInfo.ToTitleCase(Text?.ToLower() ?? string.Empty);
                    // The color test uses the raw text, so En Revision in mixed case shows the
                    // accented label on a green frame.
                    if (Text == "EN REVISION")
                    {
                        frame.BackgroundColor = (Color)Application.Current.Resources["OrangeColor"];
                    }
                    else
                    {
                        frame.BackgroundColor = (Color)Application.Current.Resources["DarkGreenColor"];
                    }

                    if (displayText == "En Revision")
                    {
                        displayText = "En Revisión";
                    }
                    this.text.Text = displayText;

                    break;

                default:
                    break;
            }

            base.OnPropertyChanged(propertyName);
        }

        public StatusBadgeView ()
	    {
		    this.InitializeComponent ();
	    }
    }
}

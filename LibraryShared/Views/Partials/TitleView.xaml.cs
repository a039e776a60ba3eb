/*
 * Shows a section heading made of an icon and a text; each bindable property's change callback
 * writes its new value straight into the named XAML element, icon or title.
 */
using LibraryShared.Classes.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LibraryShared.Views.Partials
{
    /// <summary>
    /// Título de una sección: ícono (imagen de LibraryShared.Resources.Images) y texto.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TitleView : ContentView
    {
        /// <summary>
        /// The new value is turned into an ImageSource through ImageResourceExtension, called with
        /// no service provider, and assigned to icon. The callback runs only on change, so until
        /// Image is set the icon keeps what the XAML gives it.
        /// </summary>
        public static readonly BindableProperty ImageProperty = BindableProperty.Create(nameof(Image), typeof(string), typeof(TitleView), null,
            propertyChanged: (bindable, oldValue, newValue) => ((TitleView)bindable).icon.Source = (ImageSource)new ImageResourceExtension { Source = (string)newValue }.ProvideValue(null));

        /// <summary>
        /// Text is copied unchanged into the title label.
        /// </summary>
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(TitleView), null,
            propertyChanged: (bindable, oldValue, newValue) => ((TitleView)bindable).title.Text = (string)newValue);

        public string Image
        {
            get => (string)GetValue(ImageProperty);
            set => SetValue(ImageProperty, value);
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public TitleView()
        {
            InitializeComponent();
        }
    }
}

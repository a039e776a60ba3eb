using Domain.Concreto.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LibraryShared.Views.Partials.Selects
{
    /// <summary>
    /// Selector del proyecto: muestra el nombre del proyecto elegido (Account) o "Selecciona tu
    /// proyecto"; al tocarlo ejecuta el SelectOptionCommand del contexto heredado de la página.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectProjectView : ContentView
    {
        private const string EmptyText = "Selecciona tu proyecto";

        public static readonly BindableProperty AccountProperty = BindableProperty.Create(nameof(Account), typeof(AccountModel), typeof(SelectProjectView), null,
            propertyChanged: (bindable, oldValue, newValue) => ((SelectProjectView)bindable).ShowAccount((AccountModel)newValue));

        /// <summary>
        /// Proyecto elegido; null si aún no hay.
        /// </summary>
        public AccountModel Account
        {
            get => (AccountModel)GetValue(AccountProperty);
            set => SetValue(AccountProperty, value);
        }

        public SelectProjectView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Un proyecto sin nombre se muestra como si no hubiera proyecto.
        /// </summary>
        private void ShowAccount(AccountModel account)
        {
            var name = account?.WorkName?.Trim();
            projectName.Text = string.IsNullOrEmpty(name) ? EmptyText : name;
        }
    }
}

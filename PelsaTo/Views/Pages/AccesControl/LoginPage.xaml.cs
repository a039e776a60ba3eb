/*
 * Hosts the login web view and inspects each URL it navigates to for a request query parameter.
 * When one is found, the view is hidden and the token goes to LoginPageViewModel.SaveToken
 * together with ReloadView as a callback. The _isLoged flag ignores further navigations until
 * ReloadView clears it and puts a fresh web view in the layout.
 */
using System;
using System.Web;
using PelsaTo.ViewModels.Pages.AccessControl;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelsaTo.Views.Pages.AccesControl
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPage
    {
        private bool _isLoged;

        public LoginPage()
        {
            InitializeComponent();
        }

        void WebView_Navigated(object sender, WebNavigatedEventArgs e)
        {
            ValidateAndRedirect(sender as WebView, e.Url);
        }

        private void LoginWebView_Navigating(object sender, WebNavigatingEventArgs e)
        {
            ValidateAndRedirect(sender as WebView, e.Url);
        }

        /// <summary>
        /// Validate and redirect.
        /// </summary>
        /// <param name="view">View.</param>
        /// <param name="url">URL.</param>
        private void ValidateAndRedirect(WebView view, string url)
        {
            // Both the Navigating and Navigated events can report the same URL, and this flag lets
            // only the first one save the token.
            if (_isLoged)
                return;

            Uri uri = new Uri(url);
            // A URL ending in ?request=abc yields abc, while URLs without that parameter are
            // ignored.
            String token = HttpUtility.ParseQueryString(uri.Query).Get("request");
            if (!string.IsNullOrEmpty(token))
            {
                _isLoged = true;
                var model = BindingContext as LoginPageViewModel;
                view.IsVisible = false;
                model.SaveToken(token, ReloadView);
            }
        }

        private void ReloadView()
        {
            _isLoged = false;
            // The old web view is discarded, and the new one is bound to the same view model and
            // source; it subscribes only to Navigated, not Navigating.
            layout.Children.Clear();

            var wv = new WebView()
            {
                BindingContext = BindingContext,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Source = (BindingContext as LoginPageViewModel).WebSiteSource
            };

            wv.Navigated -= WebView_Navigated;
            wv.Navigated += WebView_Navigated;
            layout.Children.Add(wv);
        }
    }
}

/*
 * Shows the company website full-screen in a web view, and opens forced downloads and addresses
 * containing "pdfs" in the device's browser instead.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanleRex.New_UI_Pages.Links.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Swift_Website : ContentPage
    {
        WebView browser;
        string swiftHandbook = "https://www.maker-site.example";
        public Swift_Website()
        {
            InitializeComponent();

            browser = new WebView();

            browser.Source = swiftHandbook;

            // Replacing Content after InitializeComponent discards the placeholder label from the
            // XAML.
            Content = browser;

            browser.Navigating += (sender, e) =>
            {
                if (e.Url.ToLower().Contains("forcesave=true") || e.Url.ToLower().Contains("pdfs"))
                {
                    Device.OpenUri(new System.Uri(e.Url));
                    // Cancel keeps the web view from loading the address too.
                    e.Cancel = true;
                }
            };
        }
    }
}

/*
 * Shows the owner handbooks page full-screen in a web view built in code, and sends forced
 * downloads and addresses containing "pdfs" to the device's browser.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanleRex.New_UI_Pages.Links.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Swift_HandBook : ContentPage
    {
        WebView browser;
        string swiftHandbook = "https://www.maker-site.example/owners/handbooks";
        public Swift_HandBook()
        {
            InitializeComponent();

            browser = new WebView();

            browser.Source = swiftHandbook;

            // Runs after InitializeComponent, so the web view replaces the placeholder label that
            // the XAML builds.
            Content = browser;

            browser.Navigating += (sender, e) =>
            {
                if (e.Url.ToLower().Contains("forcesave=true") || e.Url.ToLower().Contains("pdfs"))
                {
                    Device.OpenUri(new System.Uri(e.Url));
                    e.Cancel = true;
                }
            };
        }
    }
}

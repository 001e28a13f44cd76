/*
 * Shows the video channel full-screen in a web view, and opens forced downloads and addresses
 * containing "pdfs" in the device's browser instead.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanleRex.New_UI_Pages.Links.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Swift_TV : ContentPage
    {
        WebView browser;
        string swiftHandbook = "https://www.video-channel.example";
        public Swift_TV()
        {
            InitializeComponent();

            browser = new WebView();

            browser.Source = swiftHandbook;

            Content = browser;

            browser.Navigating += (sender, e) =>
            {
                // The match is a case-insensitive substring test, so "pdfs" anywhere in the
                // address, even in a folder name, triggers it.
                if (e.Url.ToLower().Contains("forcesave=true") || e.Url.ToLower().Contains("pdfs"))
                {
                    Device.OpenUri(new System.Uri(e.Url));
                    e.Cancel = true;
                }
            };
        }
    }
}

/*
 * Shows the owner forum full-screen in a web view, and sends forced downloads and addresses
 * containing "pdfs" to the device's browser.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanleRex.New_UI_Pages.Links.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Swift_Talk : ContentPage
    {
        WebView browser;
        /// <summary>
        /// Despite its name, this holds the forum's start address.
        /// </summary>
        string swiftHandbook = "https://www.owners-forum.example";
        public Swift_Talk()
        {
            InitializeComponent();

            browser = new WebView();

            browser.Source = swiftHandbook;

            Content = browser;

            browser.Navigating += (sender, e) =>
            {
                if (e.Url.ToLower().Contains("forcesave=true") || e.Url.ToLower().Contains("pdfs"))
                {
                    Device.OpenUri(new System.Uri(e.Url));
                    // Without the cancel, the web view would load the address as well as the
                    // browser.
                    e.Cancel = true;
                }
            };
        }
    }
}

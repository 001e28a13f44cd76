/*
 * Displays the app user guide PDF inside the page through Google Docs' embedded viewer, whose
 * address carries the file's address as its url parameter.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanleRex.New_UI_Pages.Links.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Swift_User_Guide : ContentPage
    {
        WebView browser;
        string swiftHandbook = "https://app-backend.example/Content/Documents/Help-Info/App_User_Guide_v3.0.pdf";

        string testRender = "https://docs.google.com/gview?embedded=true&url=https://app-backend.example/Content/Documents/Help-Info/App_User_Guide_v3.0.pdf";
        public Swift_User_Guide()
        {
            InitializeComponent();

            browser = new WebView();

            browser.Source = testRender;
            Task.Delay(1000);

            Content = browser;

            browser.Navigating += (sender, e) =>
            {
                // Unlike the other link pages, this tests for "pdf" rather than "pdfs", so any
                // address containing ".pdf", other than the embedded viewer address itself, is opened
                // in the device's browser and cancelled here.
                if (e.Url.ToLower().Contains("forcesave=true") || (e.Url.ToLower().Contains("pdf") && !e.Url.StartsWith(testRender, StringComparison.OrdinalIgnoreCase)))
                {
                    Device.OpenUri(new System.Uri(e.Url));
                    e.Cancel = true;
                }
            };
        }
    }
}

/*
 * Shows the dealer login page full-screen in a web view built in code, and hands links that
 * contain "forcesave=true" or "pdfs" to the device's browser instead.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanleRex.New_UI_Pages.Links.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Swift_Connect : ContentPage
    {
        WebView browser;

        string swiftConnectDirect = "https://www.dealer-portal.example/login.aspx";
        System.Uri uriTest = new System.Uri("https://www.dealer-portal.example/login.aspx");
        System.Uri uriTest1 = new System.Uri("https://www.santander.co.uk/uk/index");

        public Swift_Connect()
        {
            InitializeComponent();

            browser = new WebView();

            browser.Source = swiftConnectDirect;

            Content = browser;

            browser.Navigating += (sender, e) =>
            {
                // Lowercasing makes the test case-insensitive, so "ForceSave=True" matches too.
                if (e.Url.ToLower().Contains("forcesave=true") || e.Url.ToLower().Contains("pdfs"))
                {
                    Device.OpenUri(new System.Uri(e.Url));
                    // Cancelling stops the web view from also loading the address that the browser
                    // has just opened.
                    e.Cancel = true;
                }
            };
        }
    }
}

/*
 * Displays the selected vehicle's remote alert settings from the web portal in a WebView, which is
 * built once in the constructor. The asset id is read from asset_id.txt in the documents folder
 * and appended to the alerts URL. If no vehicle is selected, the page keeps its empty XAML
 * content. Leaving the page asks the website-data helper to load the alert status.
 */
using System;
using System.IO;
using LanleRex.Functions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanleRex.New_UI_Pages.Settings
{
    //Shows the alerts page where you can toggle your vehicle alerts.
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Alerts : ContentPage
    {
        WebView browser;
        string alertsURL;
        string assetID;
        GetWebsiteData websiteData = new GetWebsiteData();
        string documentsPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        public Alerts()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, true);

            browser = new WebView();
            browser.Navigating += async (sender, e) =>
            {
                var url = e.Url;
            };
            AlertsButton();
        }
        //When you leave the page it will use the API to check the alert status.
        protected async override void OnDisappearing()
        {
            websiteData.LoadLoginAPI("getalertstatus");
        }
        //Shows the website content.
        private void AlertsButton()
        {
            if (websiteData.CheckIfVehicleSelected())
            {
                //File has to be in here so it's up to date.
                string wantedPath = Path.Combine(documentsPath, "asset_id.txt");
                // The file is read each time the page is constructed, so it reflects the vehicle
                // that is selected at that moment.
                assetID = File.ReadAllText(wantedPath);

                alertsURL = "https://portal.example/Vans__/AppCustomerRemoteAlerts/";

                // For an asset id of 42, the page loads .../AppCustomerRemoteAlerts/42.
                alertsURL += assetID;
                browser.Source = alertsURL;
                Content = browser;
            }
        }
    }
}

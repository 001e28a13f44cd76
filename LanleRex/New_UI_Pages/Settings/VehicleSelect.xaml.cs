/*
 * Shows the portal's vehicle list in a full-page web view and watches every navigation the view
 * attempts. Navigations to the site root or to the login path are cancelled and the page is
 * popped. A navigation to the customer-remote path has its last URL segment written to
 * asset_id.txt in the documents folder, triggers two service loads, and is then cancelled and
 * popped. Every other URL loads normally.
 */
using System;
using LanleRex.Functions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.IO;

namespace LanleRex.New_UI_Pages.Settings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VehicleSelect : ContentPage
    {
        private WebView browser;
        private string chooseVehicleURL;
        GetWebsiteData websiteData = new GetWebsiteData();

        public VehicleSelect()
        {
            InitializeComponent();

            browser = new WebView();

            // Construct the URL string to show the web page
            chooseVehicleURL = "https://vehicleportal.example/Vans__/AppCustomerIndex";
            browser.Source = chooseVehicleURL;

            // Once the browser is navigated to a new URL, check if need to pop back to the main page
            browser.Navigating += async (sender, e) =>
            {
                var url = e.Url;
                // Cases are tested in order, so the exact root URL is matched before the substring
                // checks for the login and remote pages.
                switch (url)
                {
                    case "https://vehicleportal.example/":
                        // Cancelling stops the web view from loading the target before the page is
                        // popped.
                        e.Cancel = true;
                        await Navigation.PopAsync();
                        break;
                    case string u when u.Contains("https://vehicleportal.example/Account/AppLogin"):
                        e.Cancel = true;
                        await Navigation.PopAsync();
                        break;
                    case string u when u.Contains("https://vehicleportal.example/Vans__/AppCustomerRemote"):

                        // Parse out the vin number from the returned URL
                        int removeBeginning = url.LastIndexOf('/');
                        // Keeps the text after the final slash, so a URL ending in
                        // /AppCustomerRemote/AB12 yields AB12, while a trailing slash would give
                        // an empty ID.
                        var vinNumber = url.Remove(0, removeBeginning + 1);

                        // Use Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) to get the location of My Documents
                        var vinNumLocation = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "asset_id.txt");

                        // Pull out the settings binding values
                        var settings = (Application.Current as App).settingsBind;

                        // Write the vin number in txt file 
                        File.WriteAllText(vinNumLocation, vinNumber);

                        // Call the API to refresh the serial number and alert status
                        websiteData.LoadLoginAPI("getserialnumber");
                        websiteData.LoadLoginAPI("getalertstatus");

                        // Return to the previous screen
                        e.Cancel = true;
                        await Navigation.PopAsync();
                        break;
                    default:
                        break;
                }
            };
            // The web view replaces the XAML content only after its navigation handler is
            // attached.
            Content = browser;
        }
    }
}

/*
 * Builds a WebView and, when a vehicle is selected, loads the portal URL built from the stored
 * vehicle identifier as the page content; each appearance refreshes the user details through the
 * app-wide data object.
 */
using System;
using System.IO;
using Xamarin.Forms;
using LanleRex.Functions;

namespace LanleRex
{
    public partial class Remote_App : ContentPage
    {
        WebView browser;
        string assetID;
        string remoteFeaturesURL;
        GetWebsiteData websiteData = new GetWebsiteData();
        bool navigatingHooked;

        string documentsPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        public Remote_App()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, true);
            browser = new WebView();
            RemotePageButton();
        }

        protected override async void OnAppearing()
        {
            await ((App)Application.Current).websiteData.LoadLoginAPI("getuser");
        }

        protected override void OnDisappearing()
        {
            // After the page disappears, the browser's later navigations are cancelled and the
            // page is popped instead.
            if (navigatingHooked) return;
            navigatingHooked = true;
            browser.Navigating += async (s, e) =>
            {
                e.Cancel = true;
                await Navigation.PopAsync();
            };
        }

        void RemotePageButton()
        {
            // With no vehicle selected, the page keeps its empty XAML content.
            if (websiteData.CheckIfVehicleSelected())
            {
                String whenFileCreatedPath = Path.Combine(documentsPath, "asset_id.txt");
                assetID = File.ReadAllText(whenFileCreatedPath);

                remoteFeaturesURL = "https://vehicle-portal.example/Vans__/AppCustomerRemote/";
                // The identifier is appended as read, so a file holding "123" gives
                // ".../AppCustomerRemote/123".
                remoteFeaturesURL += assetID;

                browser.Source = remoteFeaturesURL;
                Content = browser;
            }
        }
    }
}

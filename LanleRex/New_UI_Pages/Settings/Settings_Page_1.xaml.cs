/*
 * Runs a settings page whose taps open the sign-in, vehicle choice and alerts pages. Its delete
 * icons remove stored files from the documents folder and reset the shared App.settingsBind view
 * model, which is also the page's binding context, so the screen updates through bindings.
 * Choosing a vehicle needs sign-in, and opening alerts needs both sign-in and a selected vehicle;
 * otherwise an alert offers the missing step. Each time the page appears, App's websiteData
 * reloads "getuser". On iOS a Bluetooth icon deletes the saved bond file, disconnects and clears
 * the shared connection flags.
 */
using System;
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using LanleRex.Functions;
using LanleRex.Bluetooth_Stuff;
using Newtonsoft.Json;
using System.IO;

namespace LanleRex.New_UI_Pages.Settings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Settings_Page_1 : ContentPage
    {
        WebView browser;
        /// <summary>
        /// Page-local instance used only for the sign-in and vehicle checks; it is a separate
        /// object from App's websiteData, which OnAppearing uses.
        /// </summary>
        GetWebsiteData websiteData = new GetWebsiteData();

        string logInURL = "https://vehicleportal.example/Account/AppLogin";
        string vehicleID;

        /// <summary>
        /// Folder holding the key, asset, alerts and bond text files that the delete handlers
        /// remove.
        /// </summary>
        string documentsPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);

        float button1WidthTemp;
        float button3WidthTemp;

        float total;

        public Settings_Page_1()
        {
            InitializeComponent();
            browser = new WebView();
            NavigationPage.SetHasNavigationBar(this, false);

            var viewmodel = (Application.Current as App).settingsBind;
            BindingContext = viewmodel;

            Task.Delay(500);
            // Copies the alerts button's rendered height into DeleteButtonSize, which the XAML
            // binds to the delete icons' size so they track the row height.
            Button3Height.SizeChanged += (object sender, EventArgs e) =>
            {
                viewmodel.DeleteButtonSize = (float)Button3Height.Height;
            };
            // The flag drives both IsVisible and IsEnabled of the Bluetooth icon, so other
            // platforms can neither see nor tap it.
            if (Device.RuntimePlatform.Equals("iOS"))
            {
                viewmodel.IosBluetoothIconisVisible = true;
            }
            else
            {
                viewmodel.IosBluetoothIconisVisible = false;
            }
        }

        protected override async void OnAppearing()
        {
            // Runs on every appearance, so returning from the sign-in or vehicle pages refreshes
            // the user data.
            await (Application.Current as App).websiteData.LoadLoginAPI("getuser");
        }

        async void Home_Button(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new LaunchPage());
        }

        async void LogInButton(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new Login());
        }
        async void ChooseVehicleButton(object sender, EventArgs e)
        {
            if (websiteData.CheckIfAuthenticated() == true)
            {
                await Navigation.PushAsync(new VehicleSelect());
            }
            else if (websiteData.CheckIfAuthenticated() == false)
            {
                // DisplayAlert returns true for the first button ("Cancel") and false for the
                // second ("Login"), so false means the user chose to sign in.
                bool answer = await DisplayAlert("Alert", "You need to be logged in first", "Cancel", "Login");
                if (answer == false)
                {
                    await Navigation.PushAsync(new Login());
                }
            }
            else if (websiteData.CheckIfVehicleSelected() == false)
            {
                bool answer = await DisplayAlert("Alert", "You need to have a vehicle selected", "Cancel", "Login");
                if (answer == false)
                {
                    await Navigation.PushAsync(new VehicleSelect());
                };
            }
        }

        async void AlertsButton(object sender, EventArgs e)
        {
            // Sign-in is tested before vehicle selection, so a signed-out user with no vehicle
            // gets the sign-in prompt.
            if (websiteData.CheckIfAuthenticated() == true && websiteData.CheckIfVehicleSelected() == true)
            {
                await Navigation.PushAsync(new Alerts());
            }
            else if (websiteData.CheckIfAuthenticated() == false)
            {
                bool answer = await DisplayAlert("Alert", "You need to be logged in first", "Cancel", "Login");
                if (answer == false)
                {
                    await Navigation.PushAsync(new Login());
                }
            }
            else if (websiteData.CheckIfVehicleSelected() == false)
            {
                bool answer = await DisplayAlert("Alert", "You need to have a vehicle selected", "Cancel", "Login");
                // False means the second button was tapped, which here opens vehicle selection.
                if (answer == false)
                {
                    await Navigation.PushAsync(new VehicleSelect());
                };
            }
        }
        void DeleteLogin(object sender, EventArgs e)
        {
            var binding = (Application.Current as App).settingsBind;
            // File.Delete does not throw when a file is absent, so repeated taps are harmless;
            // this clears sign-in plus every vehicle-dependent file.
            System.IO.File.Delete(Path.Combine(documentsPath, "keyFile.txt"));
            System.IO.File.Delete(Path.Combine(documentsPath, "asset_id.txt"));
            System.IO.File.Delete(Path.Combine(documentsPath, "asset_id_serial.txt"));
            System.IO.File.Delete(Path.Combine(documentsPath, "alerts_status.txt"));
            binding.UserName = null;
            binding.VehicleID = null;
            binding.VehicleSerial = null;
            // Resetting the bound values and graying the three boxes makes the page show the
            // signed-out state at once.
            binding.AlertsEnabled = false;
            binding.HighlightedBoxUserName = binding.boxColourGray;
            binding.HighlightedBoxVehicleSerial = binding.boxColourGray;
            binding.HighlightedBoxAlerts = binding.boxColourGray;
        }
        void DeleteVehicle(object sender, EventArgs e)
        {
            var binding = (Application.Current as App).settingsBind;
            // Same as DeleteLogin minus keyFile.txt and UserName, so the sign-in is kept.
            System.IO.File.Delete(Path.Combine(documentsPath, "asset_id.txt"));
            System.IO.File.Delete(Path.Combine(documentsPath, "asset_id_serial.txt"));
            System.IO.File.Delete(Path.Combine(documentsPath, "alerts_status.txt"));
            binding.VehicleID = null;
            binding.VehicleSerial = null;
            binding.AlertsEnabled = false;
            binding.HighlightedBoxVehicleSerial = binding.boxColourGray;
            binding.HighlightedBoxAlerts = binding.boxColourGray;
        }
        async void DeleteAllBluetoothSettings(object sender, EventArgs e)
        {
            bool answer = await DisplayAlert("Alert", "Do you want to delete your bluetooth settings?", "Delete Bluetooth Settings", "Cancel");
            // Here the first button is the delete action, so true means confirm.
            if (answer == true)
            {
                var bluetooth = (Application.Current as App).bluetooth;
                string path1 = System.IO.Path.Combine(this.documentsPath, "bond.Id.txt");
                if (File.Exists(path1))
                {
                    File.Delete(path1);
                }
                // Disconnect is awaited before the static state and App flags are cleared.
                await bluetooth.DisconnectBLE();
                LaunchPage.bluetoothState = false;
                BluetoothAdapter.deviceToConnect = null;
                (Application.Current as App).isConnectedtoBluetooth = false;
                (Application.Current as App).miscBind.Loading = false;
            }
        }
    }
}

/*
 * Serves as the start screen, with four transparent overlay buttons that route the user into
 * Bluetooth control, remote features, information links or settings. The constructor binds the
 * layout to the App-wide misc binding object, and each appearance reloads login data through the
 * App's website data object. The control-panel handler connects over Bluetooth when the App
 * reports no connection, pushes the menu on success and then switches power on if it reads zero.
 * The remote handler lets the user in only when logged in and a vehicle is selected, otherwise
 * offering the login or vehicle-selection page.
 */
using LanleRex.Bluetooth;
using LanleRex.Bluetooth_Stuff;
using LanleRex.BindingEngine;
using LanleRex.Functions;
using LanleRex.New_UI_Pages.Links;
using LanleRex.New_UI_Pages.Settings;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanleRex.New_UI_Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LaunchPage : ContentPage
    {
        /// <summary>
        /// A page-local instance, separate from the App-wide one used in OnAppearing; Button3 runs
        /// its login and vehicle checks against this one.
        /// </summary>
        GetWebsiteData websiteData = new GetWebsiteData();
        string logInURL = "https://remote-portal.example/Account/AppLogin";
        string vehicleID;
        /// <summary>
        /// Static, so the outcome of the last connection attempt is shared across every LaunchPage
        /// instance.
        /// </summary>
        public static bool bluetoothState;
        public LaunchPage()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            Binding_Misc misc = (Xamarin.Forms.Application.Current as App).miscBind;


            this.BindingContext = misc;
            var loadingIndicatorScreenPosition = misc.LoadingIndicatorScreenPosition;
            // Overwrites the App-wide static indicator margin each time a LaunchPage is built.
            App.LoadingIndicatorScreenPosition = new Thickness(0, 0, 100, 100);
        }
        /// <summary>
        /// Runs on every appearance, including returns from pages pushed by this one, so login data
        /// is refreshed each time.
        /// </summary>
        protected async override void OnAppearing()
        {
            await (Xamarin.Forms.Application.Current as App).websiteData.LoadLoginAPI("getuser");

        }
        /// <summary>
        /// Wired in the XAML to the overlay over the CONTROL PANEL tile (column 0).
        /// </summary>
        private async void displayActionSheetBtn_Clicked(object sender, EventArgs e)
        {
            bool answer = true;

            BleCommands BLE = (Xamarin.Forms.Application.Current as App).BleCommands;

            bool isConnected = (Xamarin.Forms.Application.Current as App).isConnectedtoBluetooth;

            Binding_Power powerBind = (Xamarin.Forms.Application.Current as App).powerBind;

            var buttonWidth = Button1Size.Width;
            var buttonHeight = Button1Size.Height;


            if (!isConnected)
            {
                // DisplayAlert returns true for the accept button, so true means Connect To Device
                // and false means Cancel, which does nothing.
                bool isPressed = await DisplayAlert("Alert", "Please connect to Bluetooth by pressing the 'CONNECT TO DEVICE' text below or press CANCEL to return to the Launch Screen", "Connect To Device", "Cancel");
                if (isPressed == true && isPressed == answer)
                {
                    bluetoothState = await BLE.ConnectToBluetoothDevice();


                    // Runs after every attempt, before the result is checked, so it also runs when
                    // the connection failed.
                    await BLE.PageStartupDefaultValues();

                    if (bluetoothState == true)
                    {
                        // Menu is pushed before the power check, so any power-on command is sent
                        // while Menu is already showing.
                        await Navigation.PushAsync(new Menu());

                        // Only a reading of exactly 0 sends the power-on command; any other value
                        // is left unchanged.
                        if (powerBind.Power == 0f)
                        {
                            await BLE.TurnPowerOn();
                        }

                    }
                    else
                    {
                        string message = "Failed to connect to bluetooth, please check bluetooth is turned on and try again";
                        DependencyService.Get<IMessage>().ShortToast(message);
                        (Xamarin.Forms.Application.Current as App).miscBind.Loading = false;
                        // Clearing the device and both flags makes the next press take the
                        // not-connected path and prompt again.
                        BluetoothAdapter.deviceToConnect = null;
                        bluetoothState = false;
                        (Xamarin.Forms.Application.Current as App).isConnectedtoBluetooth = false;
                    }


                }


            }
            else if (isConnected)
            {
                await Navigation.PushAsync(new Menu());
            }


        }
        /// <summary>
        /// Wired in the XAML to the INFORMATION tile (column 2), despite its name.
        /// </summary>
        private async void Button2(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new Links_Page());
        }
        /// <summary>
        /// Wired in the XAML to the REMOTE FEATURES tile (column 1).
        /// </summary>
        private async void Button3(object sender, EventArgs e)
        {
            bool answer = true;

            // Login is checked before the vehicle, so a user with neither sees only the login
            // prompt.
            if (websiteData.CheckIfAuthenticated() == true && websiteData.CheckIfVehicleSelected() == true)
            {
                await Navigation.PushAsync(new Remote_App());
            }
            else if (websiteData.CheckIfAuthenticated() == false)
            {
                // Cancel is the accept button here, so a false result means Login was pressed.
                bool isPressed = await DisplayAlert("Alert", "You need to be logged in first", "Cancel", "Login");
                if (isPressed == false)
                {
                    await Navigation.PushAsync(new Login());
                }
                else if (isPressed == answer)
                {
                    return;
                }

                else
                {
                    return;
                }
            }
            else if (websiteData.CheckIfVehicleSelected() == false)
            {
                // Same layout as the login alert: the button labelled Login returns false and
                // opens vehicle selection.
                bool isPressed = await DisplayAlert("Alert", "You need to have a vehicle selected", "Cancel", "Login");
                if (isPressed == false)
                {
                    await Navigation.PushAsync(new VehicleSelect());
                }
                else if (isPressed == answer)
                {
                    return;
                }
                else
                {
                    return;
                }
            }

        }
        /// <summary>
        /// Wired in the XAML to the SETTINGS tile (column 3).
        /// </summary>
        private async void Button4(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new Settings_Page_1());
        }
        protected override void OnDisappearing()
        {
        }


    }
}

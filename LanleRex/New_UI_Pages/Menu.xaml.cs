/*
 * Runs the main menu page: it binds the page to the app-wide main menu binding object and the
 * loading spinner to the app-wide misc binding object, and empties the navigation stack when
 * built. While the page is showing and the app reports a Bluetooth connection, it runs the shared
 * page timer under the "MainMenuPageData" key. The pump, awning light and Bluetooth tiles await
 * commands on the app-wide BleCommands instance, stopping the shared timer before the await and
 * starting it again after. The other tiles push a page; heating, air conditioning and fridge
 * choose theirs from numeric codes on the binding object.
 */
using Newtonsoft.Json;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using LanleRex.BindingEngine;
using LanleRex.Bluetooth_Stuff;
using LanleRex.New_UI_Pages.Lighting;
using LanleRex.New_UI_Pages.Water;
using LanleRex.New_UI_Pages.Heating;
using LanleRex.New_UI_Pages.Fridge;
using LanleRex.New_UI_Pages.Airconditioning;
using Plugin.BLE.Abstractions;
using LanleRex.Bluetooth;
using LanleRex.New_UI_Pages.Radio;
using LanleRex.New_UI_Pages.Settings;
using LanleRex.New_UI_Pages.Power;
using LanleRex.New_UI_Pages.AlKo;

namespace LanleRex.New_UI_Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Menu : ContentPage
    {
        private Bluetooth_functions bluetooth = new Bluetooth_functions();

        public Menu()
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);

            //binding stuff
            var mainMenuBind = (App.Current as App).mainMenuBind;
            // The XAML bindings for grid cells, rows, frame colours and the enabled flags all
            // resolve against this shared object, so values set on it elsewhere in the app move
            // and show or hide the tiles here.
            BindingContext = mainMenuBind;

            var miscBind = (App.Current as App).miscBind;
            // The spinner gets its own context so its Loading binding reads from miscBind rather
            // than from the main menu object set just above.
            loadingIndicator.BindingContext = miscBind;

            // Remove pages from NavigationStack
            var NavStack = Navigation.NavigationStack.ToList();
            // ToList takes a copy, so removing pages does not change the list being looped over. A
            // stack of one page or none is left alone; with three pages, all three in the copy are
            // removed.
            if (NavStack.Count > 1)
            {
                foreach (var page in NavStack)
                {
                    Navigation.RemovePage(page);
                }
            }
        }

        protected override void OnDisappearing()
        {
            TimerFunction timerFunction = (Application.Current as App).timerFunction; //global timer instance
            // Stopping here keeps the main menu's timer from running while another page is in
            // front.
            timerFunction.StopPageTimer(); // stop the timer
        }

        protected override async void OnAppearing()
        {
            TimerFunction timerFunction = (Application.Current as App).timerFunction; //global timer instance
            BleCommands bleCommands = (Application.Current as App).BleCommands; //global BleCommands instance

            // With no connection the timer is not started, so the page shows its bound values
            // without the timer's periodic work.
            if ((App.Current as App).isConnectedtoBluetooth)
            {
                timerFunction.InitializeTimer("MainMenuPageData", 12000);
            }
        }

        //Commands

        private async void Pump_Command(object sender, EventArgs e)
        {
            TimerFunction timerFunction = (Application.Current as App).timerFunction; //global timer instance
            BleCommands bleCommands = (Application.Current as App).BleCommands; //global BleCommands instance
            // The timer stays stopped while the pump command is awaited and starts again only once
            // that await completes.
            timerFunction.timer.Stop(); // stop the timer

            await bleCommands.BlePumpwater();

            timerFunction.timer.Start(); // start the timer
        }

        private async void AwningLight_Command(object sender, EventArgs e)
        {
            TimerFunction timerFunction = (Application.Current as App).timerFunction; //global timer instance
            BleCommands bleCommands = (Application.Current as App).BleCommands; //global BleCommands instance
            timerFunction.timer.Stop(); // stop the timer

            await bleCommands.BleAwning();

            timerFunction.timer.Start(); // start the timer
        }

        //Page Buttons

        private async void Home_Button(object sender, EventArgs e)
        {
            TimerFunction timerFunction = (Application.Current as App).timerFunction; //global timer instance
            // The timer is stopped before LaunchPage is pushed; OnDisappearing stops it again as
            // this page is covered.
            timerFunction.StopPageTimer();

            await Navigation.PushAsync(new LaunchPage()); 
        }

        private async void PowerPage_Button(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new Power_Page_1());
        }

        private async void HeatingPage_Button(object sender, EventArgs e)
        {
            var mainMenuBind = (App.Current as App).mainMenuBind;

            // Codes 1, 2 and 3 each open a different heater page; any other value, such as 0,
            // pushes nothing and the tap has no effect.
            if (mainMenuBind.HeatCIBus == 1)
            {
                await Navigation.PushAsync(new Heating_Page_Alde());
            }
            else if (mainMenuBind.HeatCIBus == 2)
            {
                await Navigation.PushAsync(new Heating_Page_Truma());
            }
            else if(mainMenuBind.HeatCIBus == 3)
            {
                await Navigation.PushAsync(new Heating_Page_Whale());
            }
        }

        private async void RemoteApp_Button(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new Remote_App());
        }

        private async void Settings_Button(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new Settings_Page_1());
        }

        private async void Lighting_Button(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new New_UI_Pages.Lighting.Lighting_Page_1());
        }

        private async void AlKoButton(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new AlKo_Page());
        }

        private async void Radio_Button(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new Radio_Page_1());
        }

        private async void Aircon_Button(object sender, EventArgs e)
        {
            var mainMenuBind = (App.Current as App).mainMenuBind;

            //Aircon
            if (mainMenuBind.CoolCIBus == 1)
            {

                await Navigation.PushAsync(new AirCon_Page_Truma_Aventa_C());


            }
            else if (mainMenuBind.CoolCIBus == 2)
            {

                await Navigation.PushAsync(new AirCon_Page_DometicFreshJet());


            }
            else if (mainMenuBind.CoolCIBus == 3)
            {

                await Navigation.PushAsync(new AirCon_Page_Truma_Aventa_E());


            }
            else if (mainMenuBind.CoolCIBus == 4)
            {

                await Navigation.PushAsync(new AirCon_Page_Truma_Saphir_CRC());


            }
            else if (mainMenuBind.CoolCIBus == 5)
            {

                await Navigation.PushAsync(new AirCon_Page_Truma_Saphir_C());


            }
        }

        private async void Fridge_Pressed(object sender, EventArgs e)
        {
            var mainMenuBind = (App.Current as App).mainMenuBind;
            //Fridge
            if (mainMenuBind.FridgeCIBus == 1)
            {

                await Navigation.PushAsync(new Fridge_Page_Dometic());


            }
            else if (mainMenuBind.FridgeCIBus == 2)
            {

                await Navigation.PushAsync(new Fridge_Page_Dometic_FH());


            }
            else if (mainMenuBind.FridgeCIBus == 3)
            {

                await Navigation.PushAsync(new Fridge_Page_Thetford());

            }
        }

        private async void WaterPage_Button(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new Water_Page_1());
        }

        async void ToggleBluetoothState(object sender, EventArgs e)
        {
            TimerFunction timerFunction = (Application.Current as App).timerFunction; //global timer instance
            BleCommands bleCommands = (Application.Current as App).BleCommands; //global BleCommands instance
            // The timer is stopped before the connection state is read and changed, and is
            // restarted at the end whichever branch ran.
            timerFunction.timer.Stop(); // stop the timer

            // With no device chosen, the tap only stops and restarts the timer.
            if(BluetoothAdapter.deviceToConnect != null)
            {
                // Disconnected and Limited both count as not connected and lead to QuickConnect,
                // Connected leads to a disconnect, and any other state, such as Connecting, does
                // neither.
                if (BluetoothAdapter.deviceToConnect.State == DeviceState.Disconnected || BluetoothAdapter.deviceToConnect.State == DeviceState.Limited)
                {
                    //if we're not connected to a bluetooth device
                    await bleCommands.QuickConnect();
                }
                else if (BluetoothAdapter.deviceToConnect.State == DeviceState.Connected)
                {
                    //if we're already connected to a bluetooth device
                    await bleCommands.DisconnectFromBluetoothDevice();

                }
            }

            timerFunction.timer.Start(); // start the timer
        }
    }
}

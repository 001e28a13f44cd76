/*
 * Holds shared helpers and the page tests. Press runs a page's event handler by reflection, Until
 * polls a condition, and AssertWritten waits for a matching frame at the unit. StartDisconnected
 * and StartConnected return a fresh App after stopping the timers of every App started before. The
 * theories push a page by type, press one control, and check either the page on top or the frame
 * written. Other tests cover the Bluetooth tile and an error count kept in a file across two Apps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using LanleRex.Bluetooth_Stuff;
using LanleRex.New_UI_Pages;
using LanleRex.New_UI_Pages.Airconditioning;
using LanleRex.New_UI_Pages.AlKo;
using LanleRex.New_UI_Pages.Fridge;
using LanleRex.New_UI_Pages.Heating;
using LanleRex.New_UI_Pages.Lighting;
using LanleRex.New_UI_Pages.Links;
using LanleRex.New_UI_Pages.Power;
using LanleRex.New_UI_Pages.Radio;
using LanleRex.New_UI_Pages.Settings;
using LanleRex.New_UI_Pages.TestPage;
using LanleRex.New_UI_Pages.Water;
using LanleRex.Start;
using Plugin.BLE.Abstractions;
using Xamarin.Forms;
using Xunit;
using Menu = LanleRex.New_UI_Pages.Menu;

namespace LanleRex.Tests
{
    public class PageTests
    {
        /// <summary>Runs a page's event handler as a press of its control does.</summary>
        internal static void Press(object page, string handler) =>
            page.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Invoke(page, new object[] { null, EventArgs.Empty });

        /// <summary>
        /// Checks done every 50 ms until it holds or the waited total reaches the limit, then
        /// checks once more and returns that result. With the default 5000 that is at most 100
        /// delays, and a condition already true returns at once.
        /// </summary>
        internal static async Task<bool> Until(Func<bool> done, int milliseconds = 5000)
        {
            for (int waited = 0; waited < milliseconds && !done(); waited += 50) await Task.Delay(50);
            return done();
        }

        /// <summary>Waits for a frame for the CAN ID with the value at the index to reach the unit.</summary>
        internal static async Task AssertWritten(int canId, int index, int value)
        {
            // Byte 2 of each written frame is taken as its CAN ID. On failure, every written frame
            // is listed in hex as the message.
            Assert.True(await Until(() => Host.Unit.Written.Any(f => f[2] == canId && f[index] == value)),
                string.Join(" | ", Host.Unit.Written.Select(f => BitConverter.ToString(f))));
        }

        /// <summary>
        /// Assumes MainPage is a NavigationPage; any other root makes the cast throw.
        /// </summary>
        internal static Page Current(App app) => ((NavigationPage)app.MainPage).CurrentPage;

        /// <summary>Starts a new App with the vehicle unit in range and not connected.</summary>
        internal static async Task<App> StartDisconnected()
        {
            // One App runs on a device: the earlier ones' page timers and delayed button commands
            // stop, and their commands end first.
            if (Application.Current is App last && !started.Contains(last)) started.Add(last);
            // The list keeps every App from earlier calls, so each call stops all of them again,
            // not only the last.
            foreach (var earlier in started)
            {
                earlier.timerFunction.timer.Stop();
                earlier.TimerFunctionALKo.timer?.Stop();
                earlier.runCommand.ResetCountDown();
            }
            // Quiet for longer than the 2 s a write waits for its reply before it retries.
            for (int count = -1; count != Host.Unit.Written.Count; await Task.Delay(2500)) count = Host.Unit.Written.Count;
            // Resets the shared adapter and unit so the new App sees an in-range, disconnected
            // unit, whatever an earlier test left.
            BluetoothAdapter.deviceToConnect = null;
            Host.Unit.InRange = true;
            Host.Unit.State = DeviceState.Disconnected;
            var app = Host.Start();
            started.Add(app);
            return app;
        }

        /// <summary>
        /// Holds every App handed out here, plus any current App found on entry, so later calls can
        /// stop their timers.
        /// </summary>
        static readonly List<App> started = new List<App>();

        internal static async Task<App> StartConnected()
        {
            var app = await StartDisconnected();
            // Fails the test at once if the connect does not succeed.
            Assert.True(await app.BleCommands.ConnectToBluetoothDevice());
            return app;
        }

        /// <summary>
        /// Creates the page through its parameterless constructor and pushes it, so the pressed
        /// handler runs on a page that is on the App's stack.
        /// </summary>
        async Task<Page> Open(App app, Type pageType)
        {
            var page = (Page)Activator.CreateInstance(pageType);
            await app.MainPage.Navigation.PushAsync(page);
            return page;
        }

        /// <summary>
        /// Each row gives the page to open, the handler to press, the model set on the heating,
        /// cooling and fridge buses, and the page expected on top. Model 0 is used where the tile
        /// does not depend on it.
        /// </summary>
        [Theory]
        [InlineData(typeof(Menu), "PowerPage_Button", 0, typeof(Power_Page_1))]
        [InlineData(typeof(Power_Page_1), "Next_Page", 0, typeof(Power_Page_2))]
        [InlineData(typeof(Menu), "WaterPage_Button", 0, typeof(Water_Page_1))]
        [InlineData(typeof(Menu), "Lighting_Button", 0, typeof(Lighting_Page_1))]
        [InlineData(typeof(Menu), "HeatingPage_Button", 1, typeof(Heating_Page_Alde))]
        [InlineData(typeof(Menu), "HeatingPage_Button", 2, typeof(Heating_Page_Truma))]
        [InlineData(typeof(Menu), "HeatingPage_Button", 3, typeof(Heating_Page_Whale))]
        [InlineData(typeof(Heating_Page_Truma), "Next_Page", 0, typeof(Heating_Timers_Page))]
        [InlineData(typeof(Menu), "Aircon_Button", 1, typeof(AirCon_Page_Truma_Aventa_C))]
        [InlineData(typeof(Menu), "Aircon_Button", 2, typeof(AirCon_Page_DometicFreshJet))]
        [InlineData(typeof(Menu), "Aircon_Button", 3, typeof(AirCon_Page_Truma_Aventa_E))]
        [InlineData(typeof(Menu), "Aircon_Button", 4, typeof(AirCon_Page_Truma_Saphir_CRC))]
        [InlineData(typeof(Menu), "Aircon_Button", 5, typeof(AirCon_Page_Truma_Saphir_C))]
        [InlineData(typeof(Menu), "Fridge_Pressed", 1, typeof(Fridge_Page_Dometic))]
        [InlineData(typeof(Menu), "Fridge_Pressed", 2, typeof(Fridge_Page_Dometic_FH))]
        [InlineData(typeof(Menu), "Fridge_Pressed", 3, typeof(Fridge_Page_Thetford))]
        [InlineData(typeof(Menu), "Radio_Button", 0, typeof(Radio_Page_1))]
        [InlineData(typeof(Menu), "AlKoButton", 0, typeof(AlKo_Page))]
        [InlineData(typeof(Menu), "Settings_Button", 0, typeof(Settings_Page_1))]
        [InlineData(typeof(Settings_Page_1), "LogInButton", 0, typeof(Login))]
        [InlineData(typeof(Menu), "RemoteApp_Button", 0, typeof(Remote_App))]
        [InlineData(typeof(LaunchPage), "Button2", 0, typeof(Links_Page))]
        [InlineData(typeof(Links_Page), "SwiftButton", 0, typeof(New_UI_Pages.Links.Pages.Swift_Website))]
        [InlineData(typeof(Links_Page), "SwiftTalk", 0, typeof(New_UI_Pages.Links.Pages.Swift_Talk))]
        [InlineData(typeof(Links_Page), "SwiftConnectDirect", 0, typeof(New_UI_Pages.Links.Pages.Swift_Connect))]
        [InlineData(typeof(Links_Page), "SwiftTV", 0, typeof(New_UI_Pages.Links.Pages.Swift_TV))]
        [InlineData(typeof(Links_Page), "SwiftOwnersHandBook", 0, typeof(New_UI_Pages.Links.Pages.Swift_HandBook))]
        [InlineData(typeof(Links_Page), "SwiftUserGuide", 0, typeof(New_UI_Pages.Links.Pages.Swift_User_Guide))]
        public async Task A_tile_opens_its_page_for_the_fitted_model(Type from, string tile, int model, Type expected)
        {
            var app = Host.Start();
            // One model number serves all three buses, since each row tests only one of them.
            app.mainMenuBind.HeatCIBus = app.mainMenuBind.CoolCIBus = app.mainMenuBind.FridgeCIBus = model;
            Press(await Open(app, from), tile);
            // The failure message names the page that ended up on top.
            Assert.True(await Until(() => Current(app).GetType() == expected), Current(app).GetType().Name);
        }

        /// <summary>
        /// Each row gives the page, the handler, the CAN ID expected at byte 2, and a byte index
        /// with its expected value. For example, FillButton on the water page must write CAN ID
        /// 0x0B with 7 at byte 4.
        /// </summary>
        [Theory]
        [InlineData(typeof(Menu), "Pump_Command", 0x0B, 4, 3)]
        [InlineData(typeof(Menu), "AwningLight_Command", 0x0B, 4, 6)]
        [InlineData(typeof(Water_Page_1), "FillButton", 0x0B, 4, 7)]
        [InlineData(typeof(Lighting_Page_1), "Dimmer1PowerButton", 0x0B, 4, 9)]
        [InlineData(typeof(Power_Page_2), "SetLimitAddTap", 0x0B, 8, 5)]
        [InlineData(typeof(Heating_Page_Truma), "Timer_Button_Pressed", 0xAF, 10, 1)]
        [InlineData(typeof(Heating_Page_Alde), "Gas_Button_Pressed", 0xAD, 5, 1)]
        [InlineData(typeof(Heating_Page_Whale), "ElectricMode_Pressed", 0xAD, 4, 1)]
        [InlineData(typeof(AirCon_Page_DometicFreshJet), "COOLButton", 0xB6, 4, 3)]
        [InlineData(typeof(AirCon_Page_Truma_Aventa_C), "COOLButton", 0xB6, 4, 2)]
        [InlineData(typeof(AirCon_Page_Truma_Aventa_E), "COOLButton", 0xB6, 4, 2)]
        [InlineData(typeof(AirCon_Page_Truma_Saphir_C), "COOLButton", 0xB6, 4, 2)]
        [InlineData(typeof(AirCon_Page_Truma_Saphir_CRC), "COOLButton", 0xB6, 4, 2)]
        [InlineData(typeof(Fridge_Page_Dometic), "GasButton", 0xB4, 4, 2)]
        [InlineData(typeof(Fridge_Page_Dometic_FH), "SettingsAdd", 0xB4, 5, 1)]
        [InlineData(typeof(Fridge_Page_Thetford), "TwelveVButton", 0xB4, 4, 3)]
        [InlineData(typeof(Radio_Page_1), "FMButton", 0x90, 5, 1)]
        [InlineData(typeof(Radio_Page_1), "VolumeAddTap", 0x90, 6, 1)]
        [InlineData(typeof(Test_Debugging), "Send107", 0x0B, 4, 0x6B)]
        public async Task A_control_writes_its_command_frame_to_the_unit(Type pageType, string control, int canId, int index, int value)
        {
            var app = await StartConnected();
            var page = await Open(app, pageType);
            // Clears after connecting and opening, so frames from those steps cannot satisfy the
            // check.
            Host.Unit.Written.Clear();
            Press(page, control);
            await AssertWritten(canId, index, value);
        }

        /// <summary>
        /// Rows give the heater model, the timer number, the water mode, and the byte index and
        /// value expected in the 0xB2 frame. The index is 4 plus the timer number, so timer 1
        /// checks byte 5 and timer 4 checks byte 8.
        /// </summary>
        [Theory]
        [InlineData(1, 1, 1, 5, 2)] // boost
        [InlineData(3, 1, 2, 5, 0)] // model 3 turns its own timer off
        [InlineData(3, 4, 2, 8, 0)]
        public async Task A_heating_timer_sends_the_water_mode_for_the_fitted_heater(int model, int timer, int mode, int index, int value)
        {
            var app = await StartConnected();
            app.heaterBind.HeaterModel = model;
            // Sets one of WaterTimer1 to WaterTimer4 by name through reflection, so the row's
            // timer number picks the property.
            typeof(Binding_Heating).GetProperty("WaterTimer" + timer).SetValue(app.heaterBind, mode);
            var page = await Open(app, typeof(Heating_Timers_Page));
            for (int i = 5; i <= 8; i++) app.writeToArray.writeArray178[i] = 1; // each timer in normal mode
            Host.Unit.Written.Clear();
            Press(page, "WaterBoost" + timer);
            await AssertWritten(0xB2, index, value);
        }

        [Fact]
        public async Task The_bluetooth_tile_disconnects_and_connects_again()
        {
            var app = await StartConnected();
            var menu = await Open(app, typeof(Menu));
            Press(menu, "ToggleBluetoothState");
            // Each press flips the link, and the second must bring the unit back to Connected.
            Assert.True(await Until(() => Host.Unit.State == DeviceState.Disconnected));
            Press(menu, "ToggleBluetoothState");
            Assert.True(await Until(() => Host.Unit.State == DeviceState.Connected));
        }

        [Fact]
        public async Task An_atc_error_is_counted_saved_read_back_by_a_new_app_and_cleared()
        {
            string documents = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            string currentErrors = System.IO.Path.Combine(documents, "_currentAtcError.txt");
            // Deleting the saved count first makes the first error count 1 rather than adding to
            // an earlier run.
            System.IO.File.Delete(currentErrors);
            var app = Host.Start();
            app.alkoBind.IsNotificationsEnabled = true;
            int notified = Host.Notified.Count;
            // A status of 3 is counted as one error, written to the file as text and raised as
            // exactly one new notification.
            app.alkoBind.AtcStatus = 3;
            Assert.Equal(1, app.alkoBind.CurrentErrorsInt);
            Assert.Equal("1", System.IO.File.ReadAllText(currentErrors));
            Assert.Equal("AL-KO System Error.", Host.Notified.Skip(notified).Single());

            // A second App must read both the count and the notification setting back from
            // storage.
            app = Host.Start();
            Assert.Equal(1, app.alkoBind.CurrentErrorsInt);
            Assert.True(app.alkoBind.IsNotificationsEnabled);
            var page = await Open(app, typeof(AlKo_Page));
            // Clearing sets the count to zero and removes the file.
            Press(page, "ClearCurrentButton");
            Assert.Equal(0, app.alkoBind.CurrentErrorsInt);
            Assert.False(System.IO.File.Exists(currentErrors));
        }
    }
}

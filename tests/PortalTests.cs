/*
 * Tests login, vehicle selection and account deletion against a portal server that one static
 * field runs for all tests. The app's documents folder is moved to a temporary folder for the
 * whole test assembly. Each test resets the portal address and deletes the stored key, user,
 * vehicle and alert files. It then drives a page or GetWebsiteData directly and checks the files
 * written and the settings binding, where names and serials appear with three leading spaces.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using LanleRex.Functions;
using LanleRex.New_UI_Pages.Settings;
using LanleRex.Start;
using Portal;
using Xamarin.Forms;
using Xunit;

namespace LanleRex.Tests
{
    public class PortalTests
    {
        /// <summary>
        /// A single server for the class; its Address is given to the app both at module start and
        /// before each test.
        /// </summary>
        static readonly PortalServer portal = new PortalServer();

        /// <summary>Keeps the app's documents folder and portal on this machine for every test.</summary>
        [ModuleInitializer]
        internal static void UseThisMachine()
        {
            // The folder name carries the process id, and HOME and XDG_DOCUMENTS_DIR both point at
            // it, so the files these tests write stay in one folder per process.
            var home = Path.Combine(Path.GetTempPath(), "lanlerex-tests-" + Environment.ProcessId);
            Directory.CreateDirectory(home);
            Environment.SetEnvironmentVariable("HOME", home);
            Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", home);
            GetWebsiteData.PortalAddress = portal.Address;
        }

        static string Documents(string file) => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), file);

        static App StartLoggedOut()
        {
            // Restored on each start because one test points the address at a closed port.
            GetWebsiteData.PortalAddress = portal.Address;
            foreach (var file in new[] { "keyFile.txt", "userID.txt", "asset_id.txt", "asset_id_serial.txt", "alerts_status.txt" })
                File.Delete(Documents(file));
            return Host.Start();
        }

        [Fact]
        public async Task Login_stores_the_key_and_shows_the_user_name_from_the_portal()
        {
            var app = StartLoggedOut();
            var login = new Login();
            await app.MainPage.Navigation.PushAsync(login);
            ((IWebViewController)login.Content).SendNavigating(new WebNavigatingEventArgs(WebNavigationEvent.NewPage, null,
                "https://portal.example/Account/AppLoginSuccess?userID=1001"));
            // The navigation to the success address hands user id 1001 to the app. The app stores
            // it as the key and then loads the user name, which is shown padded and stored
            // trimmed; Until waits for that load.
            await PageTests.Until(() => app.settingsBind.UserName?.Trim() == "j.walker");
            Assert.Equal("1001", File.ReadAllText(Documents("keyFile.txt")));
            Assert.Equal("   j.walker", app.settingsBind.UserName);
            Assert.Equal("j.walker", File.ReadAllText(Documents("userID.txt")));

            // With a vehicle id on file, the serial lookup fills VehicleSerial.
            File.WriteAllText(Documents("asset_id.txt"), "7001");
            Assert.True(await app.websiteData.LoadLoginAPI("getserialnumber"));
            Assert.Equal("   SW-21-004512", app.settingsBind.VehicleSerial);
        }

        [Fact]
        public async Task An_unknown_user_clears_the_account_details()
        {
            var app = StartLoggedOut();
            File.WriteAllText(Documents("keyFile.txt"), "9999");
            app.settingsBind.UserName = "someone";
            Assert.True(await app.websiteData.LoadLoginAPI("getuser"));
            // A key the portal does not know still returns true but blanks the user name to three
            // spaces.
            Assert.Equal("   ", app.settingsBind.UserName);
        }

        [Fact]
        public async Task A_portal_that_is_down_shows_the_toast_once_and_gives_false()
        {
            var app = StartLoggedOut();
            // Port 1 on the loopback address is expected to refuse the connection.
            GetWebsiteData.PortalAddress = "http://127.0.0.1:1";
            var data = new GetWebsiteData();
            int before = HostMessage.Shown.Count;
            Assert.False(await data.LoadLoginAPI("getuser"));
            Assert.False(await data.LoadLoginAPI("getuser"));
            // Two failed calls raise only one message.
            Assert.Equal(before + 1, HostMessage.Shown.Count);
        }

        [Fact]
        public async Task Remote_features_without_a_login_open_the_login_page()
        {
            var app = StartLoggedOut();
            var launch = (New_UI_Pages.LaunchPage)PageTests.Current(app);
            Host.AlertAnswer = false; // the user presses "Login"
            // The finally restores the default answer even when the wait fails, because Host is
            // shared with later tests.
            try
            {
                PageTests.Press(launch, "Button3");
                Assert.True(await PageTests.Until(() => PageTests.Current(app) is Login));
            }
            finally { Host.AlertAnswer = true; }
        }

        [Fact]
        public async Task Choosing_a_vehicle_stores_it_and_loads_its_serial_and_alerts_and_settings_delete_them()
        {
            var app = StartLoggedOut();
            await Task.Delay(1000); // the launch page's logged-out user load ends first
            File.WriteAllText(Documents("keyFile.txt"), "1001");
            var select = new VehicleSelect();
            await app.MainPage.Navigation.PushAsync(select);
            ((IWebViewController)select.Content).SendNavigating(new WebNavigatingEventArgs(WebNavigationEvent.NewPage, null,
                "https://vehicleportal.example/Vans__/AppCustomerRemote/7001"));
            // The selection address ends in vehicle id 7001. That id must be stored, turn alerts
            // on and load the serial before the page is closed.
            Assert.True(await PageTests.Until(() => app.settingsBind.AlertsEnabled && app.settingsBind.VehicleSerial == "   SW-21-004512"));
            Assert.Equal("7001", File.ReadAllText(Documents("asset_id.txt")));
            Assert.False(PageTests.Current(app) is VehicleSelect);

            var settings = new Settings_Page_1();
            await app.MainPage.Navigation.PushAsync(settings);
            // Deleting the vehicle removes only the vehicle file and serial; the key goes only
            // with DeleteLogin.
            PageTests.Press(settings, "DeleteVehicle");
            Assert.False(File.Exists(Documents("asset_id.txt")));
            Assert.Equal("   ", app.settingsBind.VehicleSerial);
            Assert.True(File.Exists(Documents("keyFile.txt")));
            PageTests.Press(settings, "DeleteLogin");
            Assert.False(File.Exists(Documents("keyFile.txt")));
        }
    }
}

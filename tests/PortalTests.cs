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
        static readonly PortalServer portal = new PortalServer();

        /// <summary>Keeps the app's documents folder and portal on this machine for every test.</summary>
        [ModuleInitializer]
        internal static void UseThisMachine()
        {
            var home = Path.Combine(Path.GetTempPath(), "lanlerex-tests-" + Environment.ProcessId);
            Directory.CreateDirectory(home);
            Environment.SetEnvironmentVariable("HOME", home);
            Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", home);
            GetWebsiteData.PortalAddress = portal.Address;
        }

        static string Documents(string file) => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), file);

        static App StartLoggedOut()
        {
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
            for (int i = 0; i < 100 && app.settingsBind.UserName?.Trim() != "j.walker"; i++) await Task.Delay(50);
            Assert.Equal("1001", File.ReadAllText(Documents("keyFile.txt")));
            Assert.Equal("   j.walker", app.settingsBind.UserName);
            Assert.Equal("j.walker", File.ReadAllText(Documents("userID.txt")));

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
            Assert.Equal("   ", app.settingsBind.UserName);
        }

        [Fact]
        public async Task A_portal_that_is_down_shows_the_toast_once_and_gives_false()
        {
            var app = StartLoggedOut();
            GetWebsiteData.PortalAddress = "http://127.0.0.1:1";
            var data = new GetWebsiteData();
            int before = HostMessage.Shown.Count;
            Assert.False(await data.LoadLoginAPI("getuser"));
            Assert.False(await data.LoadLoginAPI("getuser"));
            Assert.Equal(before + 1, HostMessage.Shown.Count);
        }
    }
}

// Starts the program off-device: the host stand-in creates the App, which shows its LaunchPage.
// Usage: LanleRex.Start [width height] [--frames file] [--connect] [--portal] [--debug]
// --frames gives the vehicle unit stand-in one frame per line (hex bytes) to answer reads with;
// --connect presses the LaunchPage's connect action and prints the page it reaches;
// --portal points the app at the vehicle portal stand-in, started on loopback;
// --debug opens the debugging page (Test_Debugging), which no page of the app opens.
using System;
using System.IO;
using System.Linq;
using Xamarin.Forms;

namespace LanleRex.Start
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int width = 1080, height = 1920;
            var numbers = args.TakeWhile(a => !a.StartsWith("--")).ToArray();
            if (numbers.Length == 2) { width = int.Parse(numbers[0]); height = int.Parse(numbers[1]); }
            int frames = Array.IndexOf(args, "--frames");
            if (frames >= 0)
                foreach (var line in File.ReadAllLines(args[frames + 1]).Where(l => l.Trim().Length > 0))
                    Host.Unit.SetFrame(Convert.FromHexString(line.Replace(" ", "").Replace("-", "")));

            if (args.Contains("--portal"))
                Functions.GetWebsiteData.PortalAddress = new Portal.PortalServer().Address;
            var app = Host.Start(width, height);
            Print(app);
            if (args.Contains("--connect"))
            {
                var connected = app.BleCommands.ConnectToBluetoothDevice().GetAwaiter().GetResult();
                Console.WriteLine("Connected: " + connected);
            }
            if (args.Contains("--debug"))
            {
                app.MainPage.Navigation.PushAsync(new New_UI_Pages.TestPage.Test_Debugging()).GetAwaiter().GetResult();
                Print(app);
            }
            return 0;
        }

        static void Print(App app)
        {
            var page = app.MainPage;
            Console.WriteLine("Main page: " + page.GetType().Name + " showing " + ((page as NavigationPage)?.CurrentPage.GetType().Name ?? page.GetType().Name));
        }
    }
}

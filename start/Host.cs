// Stand-in for the Android head (SplashScreen, MainActivity, MessageAndroid, Version_Android): it
// does the host's part off-device and no more. It gives Xamarin.Forms a platform (main thread,
// timers, sizes) that renders nothing, registers the toast and version services, prints the AL-KO
// notifications, puts the vehicle unit stand-in in Bluetooth range, sets the screen size and
// creates the real App.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using LanleRex.Functions;
using Plugin.BLE;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace LanleRex.Start
{
    public static class Host
    {
        public static readonly VehicleUnit Unit = new VehicleUnit("SWIFT_BLE");
        static bool platformSet;
        /// <summary>The button the user presses on an alert: true for the first (accept), false for the second.</summary>
        public static bool AlertAnswer = true;

        /// <summary>Creates the App as the device's host does, at the given screen size in pixels.</summary>
        public static App Start(int screenWidth = 1080, int screenHeight = 1920)
        {
            if (!platformSet)
            {
                platformSet = true;
                Device.PlatformServices = new HostPlatform();
                Device.Info = new HostDeviceInfo();
                DependencyService.Register<ISystemResourcesProvider, HostResources>();
                DependencyService.Register<IMessage, HostMessage>();
                DependencyService.Register<IAppVersion, HostVersion>();
                ((Adapter)CrossBluetoothLE.Current.Adapter).Devices.Add(Unit);
                MessagingCenter.Subscribe<Page, AlertArguments>(typeof(Host), Page.AlertSignalName, (page, alert) =>
                {
                    Console.WriteLine("[alert] " + alert.Message);
                    alert.SetResult(AlertAnswer);
                });
                App.NotificationAndroidATCWarning = () => Notify("AL-KO System Warning.");
                App.NotificationAndroidATCError = () => Notify("AL-KO System Error.");
                App.NotificationAndroidATCStatus = () => Notify("AL-KO System Active.");
            }
            ((HostDeviceInfo)Device.Info).Screen = new Size(screenWidth, screenHeight);
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments, Environment.SpecialFolderOption.DoNotVerify));
            App.ScreenWidth = screenWidth;
            App.ScreenHeight = screenHeight;
            var app = new App();
            Application.Current = app;
            typeof(Application).GetMethod("SendStart", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(app, null);
            if (app.MainPage is NavigationPage navigation)
            {
                Show(navigation);
                Show(navigation.CurrentPage);
                navigation.Pushed += (s, e) =>
                {
                    var stack = navigation.Navigation.NavigationStack;
                    if (stack.Count > 1) stack[stack.Count - 2].SendDisappearing();
                    Show(e.Page);
                };
                navigation.Popped += (s, e) =>
                {
                    e.Page.SendDisappearing();
                    navigation.CurrentPage.SendAppearing();
                };
            }
            return app;
        }

        /// <summary>The AL-KO notifications that SplashScreen posts on the device, printed.</summary>
        public static readonly List<string> Notified = new List<string>();

        static void Notify(string text)
        {
            lock (Notified) Notified.Add(text);
            Console.WriteLine("[notification] " + text);
        }

        /// <summary>Puts a page on screen as the device's renderer does: it can show alerts and appears.</summary>
        public static void Show(Page page)
        {
            Enable(page);
            page.SendAppearing();
        }

        static void Enable(Element element)
        {
            if (element is VisualElement visual)
                typeof(VisualElement).GetProperty("IsPlatformEnabled", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(visual, true);
            foreach (var child in ((IElementController)element).LogicalChildren) Enable(child);
        }
    }

    /// <summary>Prints the toasts that MessageAndroid shows on the device.</summary>
    public class HostMessage : IMessage
    {
        public static readonly List<string> Shown = new List<string>();

        public void LongToast(string message) => Show(message);
        public void ShortToast(string message) => Show(message);

        static void Show(string message)
        {
            lock (Shown) Shown.Add(message);
            Console.WriteLine("[toast] " + message);
        }
    }

    /// <summary>The program's version and build, as Version_Android reads them from the package.</summary>
    public class HostVersion : IAppVersion
    {
        public string GetVersion() => typeof(App).Assembly.GetName().Version.ToString(3);
        public int GetBuild() => typeof(App).Assembly.GetName().Version.Build;
    }

    public class HostResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    public class HostPlatform : IPlatformServices
    {
        public bool IsInvokeRequired => false;
        public string RuntimePlatform => Device.Android;
        public OSAppTheme RequestedTheme => OSAppTheme.Unspecified;

        public void BeginInvokeOnMainThread(Action action) => action();
        public Ticker CreateTicker() => new HostTicker();
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        public string GetHash(string input) => Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(input)));
        public string GetMD5Hash(string input) => GetHash(input);
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;
        public Color GetNamedColor(string name) => Color.Default;
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => new System.Net.Http.HttpClient().GetStreamAsync(uri, cancellationToken);
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
        public void OpenUriAction(Uri uri) => Console.WriteLine("[open] " + uri);
        public void QuitApplication() { }
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(0, 0));

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Task.Run(async () => { do await Task.Delay(interval); while (callback()); });
        }
    }

    class HostDeviceInfo : DeviceInfo
    {
        public Size Screen;
        public override Size PixelScreenSize => Screen;
        public override Size ScaledScreenSize => Screen;
        public override double ScalingFactor => 1;
    }

    class HostTicker : Ticker
    {
        Timer timer;
        protected override void EnableTimer() => timer = new Timer(_ => SendSignals(), null, 0, 16);
        protected override void DisableTimer() => timer?.Dispose();
    }
}

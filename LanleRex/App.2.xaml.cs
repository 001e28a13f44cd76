using LanleRex.BindingEngine;
using LanleRex.Functions;
using Plugin.BluetoothLE;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using LanleRex.Bluetooth;

namespace LanleRex
{
    public partial class App : Application
    {
        public static float ScreenWidth { get; set; }

        public static float ScreenHeight { get; set; }

        public static double screenHeight;

        public static double screenWidth;

        public static float densityMultiplier;

        public static float pageMargins;

        public static double marginRightPages;

        public static string connectedDevice;

        public string scannedDevice;

        public static double defaultTemperatureDialButtonSize;

        public static double defaultFanSpeedDialButtonSize;

        public static float dialScale = 1.2f;

        public static int dialScreenSizeCheck = 1080;

        public static class GlobalVariables
        {
            public static double PageHomeButtonSmallMinimumSize;
            public static double PageHomeButtonsSquareShape;
            public static double PageHomeButtonsSquareShapeSmall;
            public static double PageHomeCornerRadiusSmall;
            public static double HomeButtonMaxCornerRadiusValue;
            public static double HomeButtonBorderWidthSmall;
            public static double BottomRowButtonHeightTextSize;
            public static double BottomRowNumberOfButtons;
            public static double BottomRowButtonMinimumWidthRequest;
            public static double buttonSizeMaxHeight; 
            public static double buttonSizeMaxWidth;
            public static double buttonSizeMinWidth;
            public static double tempButtonSizeMax;
            public static double cornerRadiusTemperatureDialButtons;
            public static double cornerRadiusTemperatureDialButtonsSmall;
            public static double TVDialButtonsCornerRadius;
            public static double TVDialButtonsCornerRadiusSmall;
            public static double TVDialButtonsMax;
            public static double TVDialButtonsBorderSize;
            public static double TVDialButtonsBorderSizeSmall;
        }

        public void GlobalVariableStartup()
        {
            GlobalVariables.HomeButtonMaxCornerRadiusValue = ConvertToScreenRatio(70);
            GlobalVariables.PageHomeCornerRadiusSmall = GlobalVariables.HomeButtonMaxCornerRadiusValue / 2;
            GlobalVariables.PageHomeButtonSmallMinimumSize = ConvertToScreenRatio(50);
            GlobalVariables.BottomRowButtonHeightTextSize = ConvertToScreenRatio(25);
            GlobalVariables.PageHomeButtonsSquareShapeSmall = ConvertToScreenRatio(50);
            GlobalVariables.HomeButtonBorderWidthSmall = ConvertToScreenRatio(1.2);
            GlobalVariables.BottomRowNumberOfButtons = 6;
            GlobalVariables.PageHomeButtonsSquareShape = ConvertToScreenRatio(70);
            GlobalVariables.BottomRowButtonMinimumWidthRequest = ConvertToScreenRatio(75);
            GlobalVariables.buttonSizeMaxHeight = ConvertToScreenRatio(100);
            GlobalVariables.buttonSizeMaxWidth = ConvertToScreenRatio(120);
            GlobalVariables.buttonSizeMinWidth = ConvertToScreenRatio(75);
            GlobalVariables.cornerRadiusTemperatureDialButtons = ConvertToScreenRatio(25);
            GlobalVariables.cornerRadiusTemperatureDialButtonsSmall = ConvertToScreenRatio(12);
            GlobalVariables.TVDialButtonsCornerRadius = GlobalVariables.HomeButtonMaxCornerRadiusValue;
            GlobalVariables.TVDialButtonsCornerRadiusSmall = GlobalVariables.HomeButtonMaxCornerRadiusValue/2;
            GlobalVariables.TVDialButtonsMax = (float)(ScreenHeight/2.5) ;
            GlobalVariables.TVDialButtonsBorderSize = ConvertToScreenRatio(2.5);
            GlobalVariables.TVDialButtonsBorderSizeSmall = ConvertToScreenRatio(1.2);
            GlobalVariables.tempButtonSizeMax = ConvertToScreenRatio(35);
            defaultTemperatureDialButtonSize = ConvertToScreenRatio(35);
            defaultFanSpeedDialButtonSize = (10 * dialScale);
}
        public static float ConvertToScreenRatio(double screenRatio)
        {
            return (float)(((screenHeight / 812) * screenRatio / 2));
        }

        public BindingTabletPage admin { get; set; }

        public float sizefloat = 15;

        public bool ListeningOnThisPage;

        public App()
        {
            InitializeComponent();
            MainPage = new NavigationPage((new Intro()));

            P2PTabletBinding = new BindingTabletPage();
            airConTrumaSaphirCRC = new binding_Airconditioning_Truma_Saphir_CRC();
            lightningBind = new LightningBinding();
            fridgeBind = new FridgeBinding();
            hwsBind = new HwsBinding();
            tvBind = new TVBinding();
            blindsBind = new BlindsBinding();
            batteryDisplayBind = new BatteryDisplayBinding();
            batteryBind = new BatteryConfigBinding();
            miscBind = new Binding_Misc();
            chemicalToilet1Bind = new ChemicalToiletBinding();

            timerFunction = new TimerFunction();
            BleCommands = new BleCommands();
            runCommand = new RunCommandButtonTimer();
        }

        public async Task<bool> IsBlueToothEnabled()
        {
            var locationPermissionStatus = await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>();
            IAdapter ble = null;
            var state = BluetoothState.Off;
            bool bluetoothEnabled = false;

            if (locationPermissionStatus == PermissionStatus.Granted || locationPermissionStatus == PermissionStatus.Unknown)
            {
                ble = CrossBleAdapter.Current;
                state = ble.Status;
                if (state == BluetoothState.On)
                {
                    bluetoothEnabled = true;
                }
                else
                {
                    bluetoothEnabled = false;
                }
            }
            else
            {
                bluetoothEnabled = false;
            }

            if (bluetoothEnabled == false)
            {
                var action = await MainPage.DisplayAlert("Blue Tooth", "Go to Setings to Grant Permissions?", "Yes", "No");
                if (action == true)
                {
#if __ANDROID__
            var context = Android.App.Application.Context;
            var intent = locationPermissionStatus == PermissionStatus.Granted || locationPermissionStatus == PermissionStatus.Unknown
                ? new Android.Content.Intent(Android.Provider.Settings.ActionBluetoothSettings)
                : new Android.Content.Intent(Android.Provider.Settings.ActionApplicationDetailsSettings, Android.Net.Uri.Parse("package:" + context.PackageName));
            intent.AddFlags(Android.Content.ActivityFlags.NewTask);
            context.StartActivity(intent);
#elif __IOS__
                    UrlLauncher.OpenAsync("app-settings://");
#endif
                }

                if (locationPermissionStatus != PermissionStatus.Granted)
                {
                    locationPermissionStatus = await Permissions.RequestAsync<Permissions.LocationWhenInUse>();
                }
            }
            return bluetoothEnabled;
        }
        protected override void OnStart()
        {
            // Handle when your app starts
            timerFunction.timer.Start();
        }

        protected override void OnSleep()
        {
            // Handle when your app sleeps
            timerFunction.timer.Stop();
        }

        protected override void OnResume()
        {
            // Handle when your app resumes
            timerFunction.timer.Start();
        }

        public BindingTabletPage P2PTabletBinding;

        public binding_Airconditioning_Truma_Saphir_CRC airConTrumaSaphirCRC;

        public LightningBinding lightningBind;

        public FridgeBinding fridgeBind;

        public HwsBinding hwsBind;

        public TVBinding tvBind;

        public BlindsBinding blindsBind;

        public BatteryConfigBinding batteryBind;

        public BatteryDisplayBinding batteryDisplayBind;

        public Binding_Misc miscBind;

        public ChemicalToiletBinding chemicalToilet1Bind;

        public DateTime LastSwitchPress;

        public bool isConnectedtoBluetooth;

        public RunCommandButtonTimer runCommand;

        public TimerFunction timerFunction;

        public List<IGattCharacteristic> characteristicList;

        public BleCommands BleCommands;

        public CommonFunctions commonFunctions;
    }
}

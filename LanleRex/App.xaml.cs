/*
 * Startup root of the app, holding the layout sizes and default control states that the pages bind
 * to. Field initializers create one instance each of the binding, Bluetooth, timer and data helper
 * objects. The constructor then runs the default-setting methods in a fixed order. Most of them
 * derive sizes from the static ScreenWidth and ScreenHeight and store them in static properties,
 * and the rest seed the bindings with off or zero states. The AlKo step reads saved counters and a
 * notification flag from text files in the documents folder, and the constructor ends by showing
 * the launch page inside a NavigationPage. The button-style step has to come before the power and
 * heater steps, which read the values it sets.
 */
using LanleRex.BindingEngine;
using LanleRex.Data;
using System;
using System.IO;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanleRex
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {


        // I don't know what this actually is.
        static float iosSizeMultiplyer = 1;

        /// <summary>
        /// Static hooks for the three Android ATC notifications. As auto-properties of a delegate
        /// type they stay null until some code assigns them, so callers must check before invoking.
        /// </summary>
        public static Action NotificationAndroidATCError { get; set; }
        public static Action NotificationAndroidATCWarning { get; set; }
        public static Action NotificationAndroidATCStatus { get; set; }
        /// <summary>
        /// These four static border colours are set to the main menu binding's borderColourOff
        /// during main-menu defaults and can be changed later from anywhere, since they are static.
        /// </summary>
        public static Color mainmenuAirConBorderColour { get; set; }
        public static Color mainmenuFridgeBorderColour { get; set; }
        public static Color mainmenuRadioBorderColour { get; set; }
        public static Color mainmenuHeatingBorderColour { get; set; }

        // The size of the screen we're running on.
        public static int ScreenHeight { get; set; }
        /// <summary>
        /// Every size in this class is computed from ScreenWidth (and one from ScreenHeight), so
        /// both must hold real pixel values before the constructor runs. If either is still 0,
        /// every size derived from it becomes 0. They are ints, so expressions like ScreenWidth /
        /// 50 use integer division and truncate: 1080 / 50 gives 21, not 21.6.
        /// </summary>
        public static int ScreenWidth { get; set; }

        // Launch page button size
        static public float LaunchPageButtonHeights { get; set; }
        /// <summary>
        /// Set in two steps by the launch-page defaults: first a base gap used to compute the
        /// button height, then enlarged by a quarter of that height.
        /// </summary>
        static public float LaunchPageButtonSpacing { get; set; }

        // Just to always be set
        public Binding_Heating heaterBind = new Binding_Heating();
        /// <summary>
        /// Field initializers run before the constructor body, so every binding object here already
        /// exists when the SetDefualt methods start filling them.
        /// </summary>
        public Binding_Lighting lightbind = new Binding_Lighting();
        public Binding_MainMenu mainMenuBind = new Binding_MainMenu();
        public Binding_Power powerBind = new Binding_Power();
        public Binding_Water waterBind = new Binding_Water();
        public Binding_Misc miscBind = new Binding_Misc();
        public Binding_AirConditioning airConditioningBind = new Binding_AirConditioning();
        public Binding_AirConditioning_Aventa_E airConAventaE = new Binding_AirConditioning_Aventa_E();
        public Binding_Airconditioning_Aventa_C airConAventaC = new Binding_Airconditioning_Aventa_C();
        public binding_Airconditioning_Truma_Saphir_CRC airConTrumaSaphirCRC = new binding_Airconditioning_Truma_Saphir_CRC();
        public binding_Airconditioning_Truma_Saphir_C airConTrumaSaphirC = new binding_Airconditioning_Truma_Saphir_C();
        public Binding_Fridge fridgeBind = new Binding_Fridge();
        public Binding_Radio radioBind = new Binding_Radio();
        public Binding_Settings settingsBind = new Binding_Settings();
        public Binding_Alko alkoBind = new Binding_Alko();

        // Utilities
        public Functions.GetWebsiteData websiteData = new Functions.GetWebsiteData();

        // Used in some dials to control direction of dials.
        public float dialsDrawFromPointZero = 4f;

        // BLE OBJECTS
        public Bluetooth_Stuff.Bluetooth_functions bluetooth = new Bluetooth_Stuff.Bluetooth_functions();
        public Functions.UpdateArrayValues updateArray = new Functions.UpdateArrayValues();
        public TimerFunction timerFunction = new TimerFunction();
        public Functions.TimerFunctionALKo TimerFunctionALKo = new Functions.TimerFunctionALKo();
        public Functions.RunCommandButtonTimer runCommand = new Functions.RunCommandButtonTimer();
        /// <summary>
        /// Starts false. Nothing in this class changes it.
        /// </summary>
        public bool isConnectedtoBluetooth = false;

        // Common BLE GATT objects
        public Bluetooth.BleCommands BleCommands = new Bluetooth.BleCommands();

        // Saved data things
        public Data.ReadWriteArrays writeToArray = new Data.ReadWriteArrays();

        /// <summary>
        /// Base folder for every saved-data file read by the AlKo defaults and removed by
        /// DeletePreviousSettings, and evaluated once per App instance.
        /// </summary>
        string documentsPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);

        /// <summary>
        /// Runs the default-setting steps in this order, then sets the dial sizes and remaining
        /// margins, then creates the main page. Several steps reach their binding through
        /// App.Current instead of this, so App.Current must already refer to this instance while
        /// the constructor runs.
        /// </summary>
        public App()
        {
            // Loads App.xaml, which declares no resources or content, so the visible state comes
            // entirely from the steps below.
            InitializeComponent();

            // Set defualt style values
            SetDefualtStartingnValuesButtonStyle();
            // The button-style step just above sets pageHomeButtonsSquareShapeSmall,
            // cornerRadiusSmall and borderWidthSmall. The heater and power steps read those
            // values, so the button-style step must stay ahead of them.
            SetDefualtStartingnValuesDefaultMargins();
            SetDefualtStartingnValuesDefaultTextSizes();
            SetDefualtStartingnValuesMainMenu();
            SetDefualtStartingnValuesHeater();
            SetDefualtStartingnValuesHeaterTimers();
            SetDefualtStartingnValuesLightingPage();
            SetDefualtStartingnValuesPowerPage();
            // The launch-page step sets the launch-page button height and spacing, which depend
            // only on ScreenWidth.
            SetDefualtStartingValuesLaunchPage();
            SetDefualtStartingnValuesFridge();
            SetDefualtStartingnValuesWaterPage();
            SetDefualtStartingnValuesRadioPage();
            SetDefualtStartingnValuesSettingsPage();

            // Performs synchronous file reads from the documents folder during construction, so a
            // slow or large file delays app start.
            SetDefualtStartingnValuesAlKoPage();

            // Puts all five air-conditioning bindings into the same off state.
            SetDefualtStartingnValuesAirconPage();

            // Dial scale needs to be seperate as this is dependent on old device Handling.
            dialScale = 0.8f;
            // Example: with ScreenWidth 1080, DefaultDialButtonsSize is 1080 / 13.75 ≈ 78.55. The
            // float literal keeps the fraction.
            dialScreenSizeCheck = 1000f;
            DefaultDialButtonsSize = (ScreenWidth / 13.75f);

            // Integer division: 1080 / 100 gives a top padding of 10.
            buttonsPaddingUnderDialSpacing = new Thickness(0, ScreenWidth / 100, 0, 0);

            // With ScreenWidth 1080, this gives left 21, top 16, right 43 and bottom 16, each
            // truncated by integer division before becoming a Thickness.
            marginAirConditioningButtonsBottom = new Thickness((ScreenWidth / 50), (ScreenWidth / 65), (ScreenWidth / 25), (ScreenWidth / 65));
            marginFridgeButtonsBottom = new Thickness(0, (ScreenWidth / 65), (ScreenWidth / 25), (ScreenWidth / 65));
            marginWaterButtonsBottom = new Thickness(0, (ScreenWidth / 65), 0, (ScreenWidth / 65));
            marginButtonsBottom = new Thickness((ScreenWidth / 15), (ScreenWidth / 65), (ScreenWidth / 15), (ScreenWidth / 65));
            // The large right margin (1080 / 7 = 154) is specific to the radio bottom buttons. The
            // other bottom margins keep it at 0, 1/25 or 1/15 of the width.
            radioBottomButtonsRightMargin = new Thickness(0, (ScreenWidth / 65), (ScreenWidth / 7), (ScreenWidth / 65));

            // Water thinks
            marginDialsWaterPage = new Thickness(ScreenWidth / 5.5, 0, ScreenWidth / 5.5, 0);

            // Wraps the launch page in a NavigationPage so later pages can be pushed. The two
            // casts afterwards rely on MainPage being this NavigationPage.
            MainPage = new NavigationPage(new New_UI_Pages.LaunchPage());
            (MainPage as NavigationPage).BarTextColor = Color.WhiteSmoke;
            (MainPage as NavigationPage).BarBackgroundColor = Color.Black;
        }


        /// <summary>
        /// Public and static so it can be called again to recompute button sizes if ScreenWidth
        /// changes. Example with ScreenWidth 1080: cornerRadius 6.75, cornerRadiusLaunchPage 27,
        /// borderWidth ≈ 7.71, small radius and border 2.25, square shapes 108, text size 18, and
        /// min/max heights ≈ 36.61 and ≈ 78.26.
        /// </summary>
        public static void SetDefualtStartingnValuesButtonStyle()
        {
            cornerRadius = ScreenWidth / 160f;
            cornerRadiusLaunchPage = ScreenWidth / 160f * 4f;
            borderWidth = ScreenWidth / 140f;
            cornerRadiusSmall = ScreenWidth / 480f;
            borderWidthSmall = ScreenWidth / 480f;

            pageHomeButtonsSquareShape = ScreenWidth / 10;
            pageHomeButtonsSquareShapeSmall = ScreenWidth / 10;
            DefaultButtonTextSizes = ScreenWidth / 60;
            DefaultButtonSizeMinimumHeight = ScreenWidth / 29.5F;
            DefaultButtonSizeMinimumWidth = ScreenWidth / 7F;
            DefaultButtonSizeMaxHeight = ScreenWidth / 13.8F;
            DefaultButtonSizeMaxWidth = ScreenWidth / 7F;


            // The iOS branch multiplies each size by iosSizeMultiplyer. With that value at 1, the
            // results are unchanged.
            if (Device.RuntimePlatform.Equals("iOS"))
            {

                cornerRadius *= iosSizeMultiplyer;
                cornerRadiusLaunchPage *= iosSizeMultiplyer;
                borderWidth *= iosSizeMultiplyer;
                cornerRadiusSmall *= iosSizeMultiplyer;
                borderWidthSmall *= iosSizeMultiplyer;

                // The two square-shape sizes are ints, so the multiplier is cast to int first. A
                // multiplier of 1.5 would scale these by 1 while the float sizes scale by 1.5.
                pageHomeButtonsSquareShape *= (int)iosSizeMultiplyer;
                pageHomeButtonsSquareShapeSmall *= (int)iosSizeMultiplyer;
                DefaultButtonTextSizes *= iosSizeMultiplyer;
                DefaultButtonSizeMinimumHeight *= iosSizeMultiplyer;
                DefaultButtonSizeMinimumWidth *= iosSizeMultiplyer;
                DefaultButtonSizeMaxHeight *= iosSizeMultiplyer;
                DefaultButtonSizeMaxWidth *= iosSizeMultiplyer;
            }



        }



        /// <summary>
        /// Whatever branch is taken, the final statement assigns the same bottom-right inset on
        /// every platform and idiom. With ScreenWidth 1080, that is right and bottom ≈ 113.68. The
        /// constructor does not call this method, so the value stays default until a caller runs
        /// it.
        /// </summary>
        public static void SetLoadingIndicatorprostion()
        {
            if (Device.RuntimePlatform.Equals("iOS") && Device.Idiom == TargetIdiom.Tablet)
            {
                //For OS tablet 
                LoadingIndicatorScreenPosition = new Thickness(0, 0, ScreenWidth / 9.5, ScreenWidth / 9.5);
            }
            else
            {
                //For  other platforms android and ipad
                LoadingIndicatorScreenPosition = new Thickness(0, 0, ScreenWidth / 9.5, ScreenWidth / 9.5);
            }
            //For OS mobile or other platforms
            LoadingIndicatorScreenPosition = new Thickness(0, 0, ScreenWidth / 9.5, ScreenWidth / 9.5);
        }

        /// <summary>
        /// Awaits the website helper's login API call with the "getuser" argument. Callers must
        /// await this Task to see its completion or exceptions.
        /// </summary>
        public async System.Threading.Tasks.Task GetDetailsFromAPI()
        {

        await websiteData.LoadLoginAPI("getuser");

        }


        /// <summary>
        /// Both dial values are set once in the constructor: scale 0.8 and size check 1000.
        /// </summary>
        public static float dialScale { get; set; }
        public static float dialScreenSizeCheck { get; set; }



        /// <summary>
        /// Dial side margins narrow as the divisor grows. With ScreenWidth 1080, power dials get 90
        /// on each side, standard dials 120 and dial buttons 98.
        /// </summary>
        public static void SetDefualtStartingnValuesDefaultMargins()
        {

            marginDialsPowerPage = new Thickness(ScreenWidth / 12, 0, ScreenWidth / 12, 0);
            marginDials = new Thickness(ScreenWidth / 9, 0, ScreenWidth / 9, 0);
            marginDialsButtons = new Thickness(ScreenWidth / 11, 0, ScreenWidth / 11, 0);
        }

        /// <summary>
        /// Integer division gives whole-number text sizes. With ScreenWidth 1080, the page title is
        /// 54 and the text under dials is 27.
        /// </summary>
        public static void SetDefualtStartingnValuesDefaultTextSizes()
        {

            TextSizePageTitle = ScreenWidth / 20;
            TextSizeUnderDials = ScreenWidth / 40;

            if (Device.RuntimePlatform.Equals("iOS"))
            {
                TextSizePageTitle *= iosSizeMultiplyer;
                TextSizeUnderDials *= iosSizeMultiplyer;
            }
        }

        protected override void OnStart()
        {
            // Handle when your app starts
        }


        protected override void OnSleep()
        {
            // Handle when your app sleeps
        }


        protected override void OnResume()
        {
            // Handle when your app resumes
        }

        /// <summary>
        /// Sets the default starting n values launch page.
        /// </summary>
        void SetDefualtStartingValuesLaunchPage()
        {



            // Normal launch page
            LaunchPageButtonSpacing = ScreenWidth / 40;
            
            // Uses the first spacing (1080 / 40 = 27) to split the width left over from five gaps
            // into four buttons, then shrinks by 0.8. With ScreenWidth 1080, (1080 − 135) / 4 =
            // 236.25, and times 0.8 that is 189.
            LaunchPageButtonHeights = ((ScreenWidth - LaunchPageButtonSpacing * 5) / 4) * 0.8f;
            // Enlarges the spacing after the height is derived. Reversing these two lines would
            // change the height. With the numbers above, 27 + 189 / 4 = 74.25.
            LaunchPageButtonSpacing += LaunchPageButtonHeights / 4;
            LaunchPageTextInsideButtonMargin = new Thickness(ScreenWidth / 100, 0, (ScreenWidth / 100), ScreenWidth / 100);


            marginLaunchPage = new Thickness(ScreenWidth / 20, 0, ScreenWidth / 20, 0);
            MarginLaunchPageSWiftLogo = new Thickness((ScreenWidth / 30), ScreenWidth / 15, ScreenWidth / 30, ScreenWidth / 15);

            // Float divisor, so no truncation: 1080 / 67.5 = 16 for both launch-page text sizes.
            TextInsidebuttonsLaunchPage = ScreenWidth / 67.5F;
            TextBelowButtonsLaunchpage = ScreenWidth / 67.5F;

            if (Device.RuntimePlatform.Equals("iOS"))
            {
                TextInsidebuttonsLaunchPage *= iosSizeMultiplyer;
                TextBelowButtonsLaunchpage *= iosSizeMultiplyer;
            }



        }

        void SetDefualtStartingnValuesDynamicPageTitlePadding()
        {

        }


        /// <summary>
        /// Removes the saved AlKo counters, the notification flag, the running-time parts and the
        /// key and asset files. File.Delete does not throw when a file is already absent. After
        /// this runs, the next AlKo startup read falls back to "0" strings and notifications off.
        /// </summary>
        void DeletePreviousSettings()
        {
            // Will completly delete everytihgin saved on the phone



            File.Delete(Path.Combine(documentsPath, "_currentAtcError.txt"));
            File.Delete(Path.Combine(documentsPath, "_currentInterventions.txt"));
            File.Delete(Path.Combine(documentsPath, "_currentEvents.txt"));
            File.Delete(Path.Combine(documentsPath, "_alkoNotificationsEnabled.txt"));

            File.Delete(Path.Combine(documentsPath, "_totalAtcError.txt"));
            File.Delete(Path.Combine(documentsPath, "_totalInterventions.txt"));
            File.Delete(Path.Combine(documentsPath, "_totalEvents.txt"));
            File.Delete(Path.Combine(documentsPath, "_totalTimeHour.txt"));
            File.Delete(Path.Combine(documentsPath, "_totalTimeMinute.txt"));
            File.Delete(Path.Combine(documentsPath, "_totalTimeSecond.txt"));


            // These four files are removed here but are not read anywhere in this class.
            File.Delete(Path.Combine(documentsPath, "keyFile.txt"));
            File.Delete(Path.Combine(documentsPath, "asset_id.txt"));
            File.Delete(Path.Combine(documentsPath, "asset_id_serial.txt"));
            File.Delete(Path.Combine(documentsPath, "alerts_status.txt"));






        }


        void SetDefualtStartingnValuesSettingsPage()
        {

            marginTopandBottom = new Thickness(0, ScreenWidth / 17, 0, ScreenWidth / 17);
            // Integer division: 1080 / 20 gives a settings button height of 54.
            SettingsPaggButtonsHeight = ScreenWidth / 20;

            if (Device.RuntimePlatform.Equals("iOS"))
            {
                // iOS derives the button height scale from the screen height (for example, 2340 /
                // 15 = 156), while other platforms use the width.
                settingsBind.ButtonHeightScale = ScreenHeight / 15;
            }
            else
            {
                // The double result is truncated by the cast: 1080 / 18.5 ≈ 58.38 becomes 58.
                settingsBind.ButtonHeightScale = (int)(ScreenWidth / 18.5);
            }


        }

        void SetDefualtStartingnValuesAlKoPage()
        {

            // With ScreenWidth 1080, the popup box gets ≈ 245.45 on each side and ≈ 30.86 top and
            // bottom, and popup buttons get ≈ 23.48 on each side and ≈ 11.74 below.
            popupMarginBoxShape = new Thickness(ScreenWidth / 4.4, ScreenWidth / 35, ScreenWidth / 4.4, ScreenWidth / 35);
            popupMarginButtons = new Thickness(ScreenWidth / 46, 0, ScreenWidth / 46, ScreenWidth / 92);

            // Starting images and readings shown before any data arrives: inactive alerts, status
            // 0, actuator 0, zero duration and voltage, no text popup, and a visible status image.
            alkoBind.AlarmsActiveImage = "alerts_inactive_button";
            alkoBind.StatusImage = "atc_status_0";
            alkoBind.ActActuatorStatusImage = "alko_0";
            alkoBind.CurrentDuration = "0";
            alkoBind.CurrentVoltage = "0";
            alkoBind.TextBoxPopUp = false;
            alkoBind.StatusImageVisibility = true;



            // The current and total counters are each kept in their own text file under
            // documentsPath, holding text that ConvertStringToInt turns into a number.
            string currentError = Path.Combine(documentsPath, "_currentAtcError.txt");
            string currentInterventions = Path.Combine(documentsPath, "_currentInterventions.txt");
            string currentEvents = Path.Combine(documentsPath, "_currentEvents.txt");
            string alkoNotificationsEnabled = Path.Combine(documentsPath, "_alkoNotificationsEnabled.txt");




            bool currentErrorExists = File.Exists(currentError);
            bool currentIntervetionsExists = File.Exists(currentInterventions);
            bool currentEventsExists = File.Exists(currentEvents);


            // A missing flag file means notifications are off.
            if (File.Exists(alkoNotificationsEnabled))
            {
                bool outsome = false;
                // bool.TryParse accepts "True" or "False" in any letter case, with surrounding
                // spaces. Any other text leaves outsome false, so unreadable content also disables
                // notifications.
                bool.TryParse(File.ReadAllText(alkoNotificationsEnabled), out outsome);
                alkoBind.IsNotificationsEnabled = outsome;
            }
            else
            {
                alkoBind.IsNotificationsEnabled = false;
            }

            // The raw file text is kept as the display string, and the first run of digits in it
            // becomes the int. A file holding "7 errors" shows that text and stores 7.
            if (currentErrorExists)
            {
                alkoBind.CurrentErrors = File.ReadAllText(currentError);
                alkoBind.CurrentErrorsInt = ConvertStringToInt(alkoBind.CurrentErrors);
            }
            else
            {
                // When the file is missing, only the display string is set to "0". The matching
                // CurrentErrorsInt is not assigned here, and the same holds for the interventions
                // and events branches below.
                alkoBind.CurrentErrors = "0";
            }
            if (currentIntervetionsExists)
            {
                alkoBind.CurrentInterventions = File.ReadAllText(currentInterventions);
                alkoBind.CurrentInterventionsInt = ConvertStringToInt(alkoBind.CurrentInterventions);
            }
            else
            {
                alkoBind.CurrentInterventions = "0";
            }
            if (currentEventsExists)
            {
                alkoBind.CurrentEvents = File.ReadAllText(currentEvents);
                alkoBind.CurrentEventsInt = ConvertStringToInt(alkoBind.CurrentEvents);
            }
            else
            {
                alkoBind.CurrentEvents = "0";
            }




            // The running totals follow the same rule as the current counters: file text for
            // display, the first digit run for the int, and "0" text with the int left unassigned
            // when a file is absent.
            string totalError = Path.Combine(documentsPath, "_totalAtcError.txt");
            string totalInterventions = Path.Combine(documentsPath, "_totalInterventions.txt");
            string totalEvents = Path.Combine(documentsPath, "_totalEvents.txt");


            string totalTimeHour = Path.Combine(documentsPath, "_totalTimeHour.txt");
            string totalTimeMinute = Path.Combine(documentsPath, "_totalTimeMinute.txt");
            string totalTimeSeconds = Path.Combine(documentsPath, "_totalTimeSecond.txt");

            bool totalErrorExists = File.Exists(totalError);
            bool totalIntervetionsExists = File.Exists(totalInterventions);
            bool totalEventsExists = File.Exists(totalEvents);

            bool totalTimeHourExists = File.Exists(totalTimeHour);
            bool totalTimeMinuteExists = File.Exists(totalTimeMinute);
            bool totalTimeSecondsExists = File.Exists(totalTimeSeconds);


            if (totalErrorExists)
            {
                alkoBind.TotalErrors = File.ReadAllText(totalError);
                alkoBind.TotalErrorsInt = ConvertStringToInt(alkoBind.TotalErrors);
            }
            else
            {
                alkoBind.TotalErrors = "0";
            }
            if (totalIntervetionsExists)
            {
                alkoBind.TotalInterventions = File.ReadAllText(totalInterventions);
                alkoBind.TotalInterventionsInt = ConvertStringToInt(alkoBind.TotalInterventions);
            }
            else
            {
                alkoBind.TotalInterventions = "0";
            }
            if (totalEventsExists)
            {
                alkoBind.TotalEvents = File.ReadAllText(totalEvents);
                alkoBind.TotalEventsInt = ConvertStringToInt(alkoBind.TotalEvents);
            }
            else
            {
                alkoBind.TotalEvents = "0";
            }




            // The total running time is stored as three separate files for hours, minutes and
            // seconds. A missing file leaves its part unassigned, so each part is restored on its
            // own.
            if (totalTimeHourExists)
            {
                string totalTimeText = File.ReadAllText(totalTimeHour);
                alkoBind.TotalTimeHour = ConvertStringToInt(totalTimeText);
            }



            if (totalTimeMinuteExists)
            {
                string totalTimeText = File.ReadAllText(totalTimeMinute);
                alkoBind.TotalTimeMinute = ConvertStringToInt(totalTimeText);
            }


            if (totalTimeSecondsExists)
            {
                string totalTimeText = File.ReadAllText(totalTimeSeconds);
                alkoBind.TotalTimeSecond = ConvertStringToInt(totalTimeText);
            }
        }
        /// <summary>
        /// Each of the five air-conditioning bindings gets the same starting state: every mode
        /// button at the off border colour, lighting and fan speed 0, target temperature 16, and
        /// dial texts "16" and "OFF".
        /// </summary>
        void SetDefualtStartingnValuesAirconPage()
        {
            airConditioningBind.FrameHeaterButtonColour = airConditioningBind.borderColourOff;
            airConditioningBind.OffButtonColor = airConditioningBind.borderColourOff ;
            airConditioningBind.AutoButtonColour = airConditioningBind.borderColourOff;
            airConditioningBind.CoolButtonColour = airConditioningBind.borderColourOff;
            airConditioningBind.HeatButtonColour = airConditioningBind.borderColourOff;
            airConditioningBind.DryButtonColour = airConditioningBind.borderColourOff;
            airConditioningBind.FanButtonColour = airConditioningBind.borderColourOff;
            airConditioningBind.IFeelButtonColour = airConditioningBind.borderColourOff;

            airConditioningBind.AirconLighting = 0;
            airConditioningBind.AirconFanspeed = 0;
            airConditioningBind.AirconTargetTemp = 16;

            airConditioningBind.TemperatureDialValueText = "16";
            airConditioningBind.FanSpeedDialValueText = "OFF";
            airConditioningBind.FrameHeaterText = "OFF";

            // The colour for the four model-specific bindings is read from airConditioningBind,
            // not from each binding's own borderColourOff, so all five share one off colour.
            airConAventaC.FrameHeaterButtonColour = airConditioningBind.borderColourOff;
            airConAventaC.OffButtonColor = airConditioningBind.borderColourOff;
            airConAventaC.AutoButtonColour = airConditioningBind.borderColourOff;
            airConAventaC.CoolButtonColour = airConditioningBind.borderColourOff;
            airConAventaC.HeatButtonColour = airConditioningBind.borderColourOff;
            airConAventaC.DryButtonColour = airConditioningBind.borderColourOff;
            airConAventaC.FanButtonColour = airConditioningBind.borderColourOff;
            airConAventaC.IFeelButtonColour = airConditioningBind.borderColourOff;

            airConAventaC.AirconLighting = 0;
            airConAventaC.AirconFanspeed = 0;
            airConAventaC.AirconTargetTemp = 16;

            airConAventaC.TemperatureDialValueText = "16";
            airConAventaC.FanSpeedDialValueText = "OFF";
            airConAventaC.FrameHeaterText = "OFF";

            airConAventaE.FrameHeaterButtonColour = airConditioningBind.borderColourOff;
            airConAventaE.OffButtonColor = airConditioningBind.borderColourOff;
            airConAventaE.AutoButtonColour = airConditioningBind.borderColourOff;
            airConAventaE.CoolButtonColour = airConditioningBind.borderColourOff;
            airConAventaE.HeatButtonColour = airConditioningBind.borderColourOff;
            airConAventaE.DryButtonColour = airConditioningBind.borderColourOff;
            airConAventaE.FanButtonColour = airConditioningBind.borderColourOff;
            airConAventaE.IFeelButtonColour = airConditioningBind.borderColourOff;

            airConAventaE.AirconLighting = 0;
            airConAventaE.AirconFanspeed = 0;
            airConAventaE.AirconTargetTemp = 16;

            airConAventaE.TemperatureDialValueText = "16";
            airConAventaE.FanSpeedDialValueText = "OFF";
            airConAventaE.FrameHeaterText = "OFF";

            airConTrumaSaphirCRC.FrameHeaterButtonColour = airConditioningBind.borderColourOff;
            airConTrumaSaphirCRC.OffButtonColor = airConditioningBind.borderColourOff;
            airConTrumaSaphirCRC.AutoButtonColour = airConditioningBind.borderColourOff;
            airConTrumaSaphirCRC.CoolButtonColour = airConditioningBind.borderColourOff;
            airConTrumaSaphirCRC.HeatButtonColour = airConditioningBind.borderColourOff;
            airConTrumaSaphirCRC.DryButtonColour = airConditioningBind.borderColourOff;
            airConTrumaSaphirCRC.FanButtonColour = airConditioningBind.borderColourOff;
            airConTrumaSaphirCRC.IFeelButtonColour = airConditioningBind.borderColourOff;

            airConTrumaSaphirCRC.AirconLighting = 0;
            airConTrumaSaphirCRC.AirconFanspeed = 0;
            airConTrumaSaphirCRC.AirconTargetTemp = 16;

            airConTrumaSaphirCRC.TemperatureDialValueText = "16";
            airConTrumaSaphirCRC.FanSpeedDialValueText = "OFF";
            airConTrumaSaphirCRC.FrameHeaterText = "OFF";

            airConTrumaSaphirC.FrameHeaterButtonColour = airConditioningBind.borderColourOff;
            airConTrumaSaphirC.OffButtonColor = airConditioningBind.borderColourOff;
            airConTrumaSaphirC.AutoButtonColour = airConditioningBind.borderColourOff;
            airConTrumaSaphirC.CoolButtonColour = airConditioningBind.borderColourOff;
            airConTrumaSaphirC.HeatButtonColour = airConditioningBind.borderColourOff;
            airConTrumaSaphirC.DryButtonColour = airConditioningBind.borderColourOff;
            airConTrumaSaphirC.FanButtonColour = airConditioningBind.borderColourOff;
            airConTrumaSaphirC.IFeelButtonColour = airConditioningBind.borderColourOff;

            airConTrumaSaphirC.AirconLighting = 0;
            airConTrumaSaphirC.AirconFanspeed = 0;
            airConTrumaSaphirC.AirconTargetTemp = 16;

            airConTrumaSaphirC.TemperatureDialValueText = "16";
            airConTrumaSaphirC.FanSpeedDialValueText = "OFF";
            airConTrumaSaphirC.FrameHeaterText = "OFF";
        }




        void SetDefualtStartingnValuesWaterPage()
        {
            // Both water button widths use the same float division: 1080 / 7 ≈ 154.29.
            DefaultButtonSizeMinimumWidthWater = ScreenWidth / 7F;
            DefaultButtonSizeMaxWidthWater = ScreenWidth / 7F;

            // Every water button border starts at the off colour, and the tank levels, dump states
            // and vehicle type start at 0.
            waterBind.WasteDialButtonBorderColour = waterBind.borderColourOff;
            waterBind.FreshDialButtonBorderColour = waterBind.borderColourOff;
            waterBind.FillButtonBorderColour = waterBind.borderColourOff;
            waterBind.LevelAlertsButtonBorderColour = waterBind.borderColourOff;
            waterBind.FrostAlertsButtonBorderColour = waterBind.borderColourOff;

            waterBind.FreshDialGrid = 0;
            // The fresh and waste dial grid values start at 0 and 2. They are set alongside Star
            // side columns and an Auto centre column, with the middle text hidden.
            waterBind.WasteDialGrid = 2;
            waterBind.WasteDump = 0;
            waterBind.FreshDump = 0;
            waterBind.FreshWaterLevel = 0;
            waterBind.WasteWaterLevel = 0;
            waterBind.VehicleType = 0;
            waterBind.HeatersFillButtonPosition = 0;
            waterBind.LevelAlertsButtonPosition = 1;

            waterBind.FreshDialText = "0";
            waterBind.WasteDialText = "0";
            // The fill button starts with the text "Tank Fill". Both dial readouts start at "0".
            waterBind.FillButtonText = "Tank Fill";

            waterBind.DialSidesGridColumDefinition = GridLength.Star;
            waterBind.DialCenterGridColumDefinition = GridLength.Auto;
            waterBind.FreshDialIsVisible = true;
            waterBind.MiddleTextIsVisible = false;
            waterBind.WasteDialIsVisible = true;
            waterBind.WhyIsthisNotWorking = false;
        }


        /// <summary>
        /// Sets the defualt starting n values radio page.
        /// </summary>
        void SetDefualtStartingnValuesRadioPage()
        {

            // The Off button alone gets the on colour, so the page opens showing the radio as off,
            // with no band or preset highlighted.
            radioBind.OffButtonBorderColour = radioBind.borderColourOn;
            radioBind.FMButtonBorderColour = radioBind.borderColourOff;
            radioBind.DABButtonBorderColour = radioBind.borderColourOff;
            radioBind.AUXButtonBorderColour = radioBind.borderColourOff;

            radioBind.Preset1ButtonBorderColour = radioBind.borderColourOff;
            radioBind.Preset2ButtonBorderColour = radioBind.borderColourOff;
            radioBind.Preset3ButtonBorderColour = radioBind.borderColourOff;
            radioBind.Preset4ButtonBorderColour = radioBind.borderColourOff;
            radioBind.Preset5ButtonBorderColour = radioBind.borderColourOff;


            // Volume, mode, last command and preset all start at 0.
            radioBind.Volume = 0;
            radioBind.RadioMode = 0;
            radioBind.LastCommand = 0;
            radioBind.RadioPreset = 0;
        }



        /// <summary>
        /// Sets the defualt starting n values power page.
        /// </summary>
        void SetDefualtStartingnValuesPowerPage()
        {
            powerBind.AcAmpText = "OFF";
            powerBind.BattSelectedText = "Leisure";
            // Starting limits: AC limit and total limit 4, temporary AC limit 5, and battery
            // selection 0 shown as "Leisure".
            powerBind.AcLimit = 4;
            powerBind.TotalLimitValue = 4;
            powerBind.AcLimitTemp = 5;
            powerBind.BattSelected = (int)0;
            powerBind.LBattV = 0.0;
            powerBind.VBattV = 0.0;
            powerBind.SolAmp = 0.0;

            powerBind.SolarOn = 0;
            powerBind.SolarState = 0;
            powerBind.AcCurrent = 0;

            // SolarAmpText is assigned twice. The assignment below replaces this one, and both
            // produce "0.0" formatted with the current culture's decimal separator.
            powerBind.SolarAmpText = 0.0.ToString("0.0");
            powerBind.VehicleBottomText = 0.0.ToString("0.0");
            powerBind.VehicleTopText = 0.0.ToString("0.0");
            powerBind.SolarAmpText = 0.ToString("0.0");
            powerBind.LeisureBottomText = 0.ToString("0.0");
            powerBind.LeisureTopText = 0.ToString("0.0");
            powerBind.AcCurrentText = 0.ToString("0.0");

            // Only the leisure battery icon starts visible, which matches BattSelected 0 and the
            // "Leisure" text. Neither battery's text starts reversed.
            powerBind.LeisurePowerIcon = true;
            powerBind.VehiclePowerIcon = false;
            powerBind.IsVehicleTextReversed = false;
            powerBind.IsLeisureTextReversed = false;


            // The AC limit, AC current and solar dials start grey, while both battery dials start
            // at the binding's green dial colour.
            powerBind.AcLimitFrameDialColour = Color.SlateGray;
            powerBind.AcCurrentFrameDialColour = Color.SlateGray;
            powerBind.SolarFrameDialColour = Color.SlateGray;
            powerBind.LeisureFrameDialColour = powerBind.dialColourGreen;
            powerBind.VehicleFrameDialColour = powerBind.dialColourGreen;

            TextSizeUnderPowerDials = ScreenWidth / 30;
            TextSizeSelectedBattery = ScreenWidth / 40;
            TextSizeSelectedBatteryText = ScreenWidth / 60;
            SelectedBatteryButtonSizeWidth = ScreenWidth / 50;
            // Depends on the button-style step having set pageHomeButtonsSquareShapeSmall. With
            // ScreenWidth 1080, that is 108, so the height is 108 / 4 = 27, and the small height
            // below is 108 / 8 = 13 by integer division.
            SelectedBatteryButtonSizeHeight = pageHomeButtonsSquareShapeSmall / 4;

            SelectedBatteryButtonSizeWidthSmall = ScreenWidth / 100;
            SelectedBatteryButtonSizeHeightSmall = pageHomeButtonsSquareShapeSmall / 8;
        }


        /// <summary>
        /// Sets the defualt starting n values lighting page.
        /// </summary>
        void SetDefualtStartingnValuesLightingPage()
        {
            // Both dimmers start at full level 100 and power 1.0 with their texts at "OFF". The
            // awning and entry light states start at 1.
            lightbind.Dimmer1Power = 1.0;
            lightbind.Dimmer2Power = 1.0;
            lightbind.AwningLightState = 1;
            lightbind.EntryLightState = 1;
            lightbind.Dimmer1Level = 100.0;
            lightbind.Dimmer2Level = 100.0;
            lightbind.Dimmer1Text = "OFF";
            lightbind.Dimmer2Text = "OFF";

            lightbind.LightDialsColour = Color.SlateGray;


        }
        void SetDefualtStartingnValuesHeaterTimers()
        {

            // Takes the heater binding through App.Current, which is the same object the heater
            // defaults step fills. All four water timer texts start at "OFF" and all four heating
            // temperatures at 0.
            var heatBind = (App.Current as App).heaterBind;

            heatBind.WaterTimerText1 = "OFF";
            heatBind.WaterTimerText2 = "OFF";
            heatBind.WaterTimerText3 = "OFF";
            heatBind.WaterTimerText4 = "OFF";

            heatBind.HeaterTimerDaySetting = 0;
            heatBind.HeatingDegrees1 = 0;
            heatBind.HeatingDegrees2 = 0;
            heatBind.HeatingDegrees3 = 0;
            heatBind.HeatingDegrees4 = 0;



        }


        void SetDefualtStartingnValuesMainMenu()
        {
            // Takes the main-menu binding through App.Current. The border colours set here come
            // from that binding's own off colours.
            var mainMenu = (App.Current as App).mainMenuBind;
            mainmenuLogoMargin = new Thickness((ScreenWidth / 50));
            MainmenuGridCellSpacing = ScreenWidth / 50;
            // Fits eight cells after five gaps. With ScreenWidth 1080, the spacing is 21 and the
            // cell size is (1080 − 105) / 8 = 121.875.
            mainmenuGridCellSize = (ScreenWidth - (MainmenuGridCellSpacing * 5)) / 8;
            MainmenuUnderGridTextSpacing = new Thickness(0, 0, 0, ScreenWidth / 100);

            mainMenu.BluetoothCurrentStatusFrameColour = mainMenu.bleStatusBorderColourOff;
            mainMenu.HeaterButtonFrameColour = mainMenu.borderColourOff;
            mainMenu.AirconButtonFrameColour = mainMenu.borderColourOff;
            mainmenuAirConBorderColour = mainMenu.borderColourOff;
            mainmenuFridgeBorderColour = mainMenu.borderColourOff;
            mainmenuRadioBorderColour = mainMenu.borderColourOff;
            mainmenuHeatingBorderColour = mainMenu.borderColourOff;

            mainMenu.BleStateText = "Click To Connect";
            mainMenu.VersionBuild = "Version number";
            mainMenu.AwningLightState = 1;
            mainMenu.PumpState = 1;


            // The first row uses column values 1–6 and the second row 1–5, with each row of
            // buttons followed by its text row (rows 0/1 and 2/3).
            mainMenu.GridCell1 = 1;
            mainMenu.GridCell2 = 2;
            mainMenu.GridCell3 = 3;
            mainMenu.GridCell4 = 4;
            mainMenu.GridCell5 = 5;
            mainMenu.GridCell6 = 6;

            mainMenu.GridCell7 = 1;
            mainMenu.GridCell8 = 2;
            mainMenu.GridCell9 = 3;
            mainMenu.GridCell10 = 4;
            mainMenu.GridCell11 = 5;

            mainMenu.GridRow1 = 0;
            mainMenu.GridTextRow1 = 1;
            mainMenu.GridRow2 = 2;
            mainMenu.GridTextRow2 = 3;


            // Every feature button starts enabled. Each CIBus value and the awning light and pump
            // states start at 1.
            mainMenu.WaterEnabled = true;
            mainMenu.HeaterEnabled = true;
            mainMenu.RadioEnabled = true;
            mainMenu.FridgeEnabled = true;
            mainMenu.AirConditioningEnabled = true;
            mainMenu.AtcEnabled = true;

            mainMenu.HeatCIBus = 1;
            mainMenu.CoolCIBus = 1;
            mainMenu.FridgeCIBus = 1;

            // Integer division: 1080 / 80 gives a Bluetooth button text size of 13.
            TextSizeMainMenuBlueoothButton = ScreenWidth / 80;






        }


        /// <summary>
        /// Sets the defualt starting n values fridge.
        /// </summary>
        void SetDefualtStartingnValuesFridge()
        {
            var fridge = (App.Current as App).fridgeBind;

            fridge.OffButtonColor = fridge.borderColourOff;
            fridge.AutoButtonColour = fridge.borderColourOff;
            fridge.GasButtonColour = fridge.borderColourOff;
            fridge.TwelveVoltButtonColour = fridge.borderColourOff;
            fridge.TwoThirtyButtonColour = fridge.borderColourOff;


            fridge.FridgeSetting = 0;
            fridge.FridgeTemp = 0;

            fridge.TemperatureDialValueText = "COLD";
            fridge.SettingsDialValueText = "1";
            fridge.FrameHeaterText = "OFF";


        }


        /// <summary>
        /// Sets the defualt starting n values heater.
        /// </summary>
        void SetDefualtStartingnValuesHeater()
        {
            // Reaches the heater binding through App.Current, so App.Current must already refer to
            // this App when the constructor calls this method.
            var heatBind = (App.Current as App).heaterBind;



            heatBind.ManualButtonTextColour = Color.SlateGray;
            heatBind.TimerButtonTextColour = Color.SlateGray;
            heatBind.AppButtonTextColour = Color.SlateGray;

            heatBind.GasButtonTextColour = Color.SlateGray;
            heatBind.ElectricButtonTextColour = Color.SlateGray;


            heatBind.HeaterElectric = 0;
            heatBind.HeaterGas = 0;
            // Trigger mode starts at 1 and boost heat at 4, with gas and electric at 0.
            heatBind.TriggerMode = 1;
            heatBind.BoostHeat = 4;
            heatBind.TrumaManualLayoutGrid = 3;  // This is the layout grid Manual,timer and apps are contained in




            // AIRCurrentValue is assigned several times in this method. Only the last assignment
            // counts, leaving it "OFF".
            heatBind.AIRCurrentValue = 0.ToString();
            heatBind.AIRCurrentValue = "OFF";
            heatBind.ActiveTimerText = "OFF";


            heatBind.OverrideAndWaterButtonText = "OFF";
            heatBind.WaterTextTimerPage = "OFF";
            heatBind.InsideDialText = "OFF";
            heatBind.AIRCurrentValue = "OFF";

            // Copies the small corner radius and border width computed by the button-style step.
            // With ScreenWidth 1080, both are 2.25.
            heatBind.DefaultCornerBorder = cornerRadiusSmall;
            heatBind.DefaultWidthBorder = borderWidthSmall;


            // Tablets get half the button height. With ScreenWidth 1080, that is 54 × 0.5 = 27
            // instead of 54.
            if (Device.Idiom == TargetIdiom.Tablet)
            {
                HeaterButtonHeightRequest = ScreenWidth / 20 * 0.5f;
            }
            else
            {
                HeaterButtonHeightRequest = ScreenWidth / 20;
            }
            HeatingDescriptionsText = ScreenWidth / 45;
            HeatingUnderDialTextSize = ScreenWidth / 40;



            HeatingRightIndentOne = new Thickness(0, 0, ScreenWidth / 10, 0);
            HatingRightIndentTwo = new Thickness(0, 0, ScreenWidth / 90, 0);
            heaterPageButtonsMargin = new Thickness(0, (ScreenWidth / 50), 0, (ScreenWidth / 50));
            // Integer division: 1080 / 96 gives an icon padding of 11 on every side.
            int heaterIca = (ScreenWidth / 96);
            HeatingButtonIconsPadding = new Thickness(heaterIca, heaterIca, heaterIca, heaterIca);

        }
        /// <summary>
        /// Returns the first unbroken run of digits in the text as an int. "abc12x34" gives 12, and
        /// "-5" gives 5 because the sign is not matched. Text with no digits, or a digit run too
        /// large for an int, makes TryParse fail and return 0. A null argument makes Regex.Match
        /// throw, but File.ReadAllText, its only source here, never returns null.
        /// </summary>
        int ConvertStringToInt(string stringData)
        {
            int ReadingInt;
            int.TryParse(System.Text.RegularExpressions.Regex.Match(stringData, @"\d+").Value, out ReadingInt);
            return ReadingInt;
        }



        /// <summary>
        /// The static layout values below are shared by the whole app rather than by one App
        /// instance. Most of them are written once during construction, and each holds whatever
        /// value the last call assigned.
        /// </summary>
        static public Thickness buttonsPaddingUnderDialSpacing { get; set; }
        static public Thickness MarginLaunchPageSWiftLogo { get; set; }
        static public Thickness marginDialsButtons { get; set; }

        // Used for adjusting padding depending on screen size. for water page only
        static public Thickness marginDialsWaterPage { get; set; }

        // For most dials that are just basic
        static public Thickness marginDials { get; set; }

        // If needed to be changed difrenelty within one control, not in the main scope design.
        static public Thickness marginLaunchPage { get; set; }
        static public Thickness marginDialsPowerPage { get; set; }

        static public Thickness popupMarginButtons { get; set; }
        static public Thickness popupMarginBoxShape { get; set; }


        static public Thickness LoadingIndicatorScreenPosition { get; set; }
        static public Thickness InsideDialTextButtonMargin { get; set; }
        static public Thickness marginAirConditioningButtonsBottom { get; set; }
        static public Thickness marginFridgeButtonsBottom { get; set; }
        static public Thickness marginWaterButtonsBottom { get; set; }
        static public Thickness marginButtonsBottom { get; set; }

        // Heater Page indents
        static public Thickness HeatingRightIndentOne { get; set; }
        static public Thickness HatingRightIndentTwo { get; set; }

        static public Thickness HeatingButtonIconsPadding { get; set; }


        // Extended page.
        static public Thickness marginTopandBottom { get; set; }

        // Used on the water screen to adjust spaceing between the radio buttons
        static public Thickness radioBottomButtonsRightMargin { get; set; }



        static public Thickness mainmenuLogoMargin { get; set; }

        static public Thickness heaterPageButtonsMargin { get; set; }
        static public Thickness heaterPagetopButtonsMargin { get; set; }



        static public float borderRadius { get; set; }
        static public float borderWidth { get; set; }
        static public float cornerRadius { get; set; }

        static public float cornerRadiusLaunchPage { get; set; }
        static public float borderRadiusSmall { get; set; }
        static public float borderWidthSmall { get; set; }
        static public float cornerRadiusSmall { get; set; }



        /// <summary>
        /// These two are ints, unlike most sizes here, so they hold truncated values: 1080 / 10 =
        /// 108. Results derived from them, such as the battery button heights, truncate again.
        /// </summary>
        static public int pageHomeButtonsSquareShape { get; set; }
        static public int pageHomeButtonsSquareShapeSmall { get; set; }

        static public float DefaultDialButtonsSize { get; set; }

        static public int SelectedBatteryButtonSizeWidth { get; set; }
        static public int SelectedBatteryButtonSizeHeight { get; set; }

        static public float SelectedBatteryButtonSizeHeightSmall { get; set; }
        static public float SelectedBatteryButtonSizeWidthSmall { get; set; }

        static public float DefaultButtonSizeMinimumHeight { get; set; }
        static public float DefaultButtonSizeMinimumWidth { get; set; }
        static public float DefaultButtonSizeMinimumWidthWater { get; set; }
        static public float DefaultButtonSizeMaxHeight { get; set; }
        static public float DefaultButtonSizeMaxWidth { get; set; }
        static public float DefaultButtonSizeMaxWidthWater { get; set; }



        static public float TextSizePageTitle { get; set; }
        static public float TextSizeUnderDials { get; set; }
        static public float HeatingDescriptionsText { get; set; }

        static public float TextSizeLarge { get; set; }
        static public float TextSizeMedium { get; set; }
        static public float TextSizeSmall { get; set; }

        static public float TextSizeUnderPowerDials { get; set; }
        static public float HeatingUnderDialTextSize { get; set; }
        static public float DefaultButtonTextSizes { get; set; }



        static public float TextInsidebuttonsLaunchPage { get; set; }
        static public float TextBelowButtonsLaunchpage { get; set; }
        static public float TextSizeSelectedBattery { get; set; }
        static public float TextSizeSelectedBatteryText { get; set; }
        static public float TextSizeMainMenuBlueoothButton { get; set; }



        // Colours
        static public Color LaunchPageBorderColour { get; set; }


        /// <summary>
        /// Both set by the main-menu defaults: the spacing is a whole number from integer division,
        /// and the cell size keeps its fraction.
        /// </summary>
        static public float mainmenuGridCellSize { get; set; }
        static public float MainmenuGridCellSpacing { get; set; }
        static public Thickness MainmenuUnderGridTextSpacing { get; set; }

        static public Thickness LaunchPageTextInsideButtonMargin { get; set; }

        /// <summary>
        /// Set by the heater defaults and halved on tablets.
        /// </summary>
        static public float HeaterButtonHeightRequest { get; set; }

        /// <summary>
        /// Set by the settings-page defaults from integer division: 1080 / 20 = 54.
        /// </summary>
        static public float SettingsPaggButtonsHeight { get; set; }

    }
}

/*
 * Shows and edits four heating timers stored on the app-wide heaterBind object, which is also the
 * page's binding context, so the value handlers change shared properties that the bound buttons
 * display. Hour, minute and day handlers only change a value. Temperature handlers also pass a
 * send request to runCommand. Water handlers send a command chosen from the heater model and the
 * timer's current mode. The save handler packs the four times and the day setting into
 * writeArray176 and sends them. Most handlers stop the shared page timer before touching data and
 * start it again afterwards, and timer data is loaded from the heater when the page appears, if
 * connected, and on demand.
 */
using LanleRex.Bluetooth;
using LanleRex.Data;
using LanleRex.Functions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace LanleRex.New_UI_Pages.Heating
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Heating_Timers_Page : ContentPage
    {
        //Bytes to time math
        ConvertHeaterTimerBytesToTime math = new ConvertHeaterTimerBytesToTime();
        /// <summary>
        /// Reads the heater and misc binding objects from the App instance, so values edited on
        /// this page live on those App-held objects and not on fields of the page.
        /// </summary>
        public Heating_Timers_Page()
        {
            InitializeComponent();
            // The bar is hidden because the page supplies its own home and next buttons at the
            // bottom of the layout.
            NavigationPage.SetHasNavigationBar(this, false);
            Binding_Heating bindData = ((App)App.Current).heaterBind;
            BindingContext = bindData;
            LanleRex.BindingEngine.Binding_Misc bindingMisc = ((App)App.Current).miscBind;
            // The indicator gets a separate context so that its Loading binding is read from
            // miscBind and not from the heater binding used by the rest of the page.
            loadingIndicator.BindingContext = bindingMisc;
        }
        /// <summary>
        /// This is an async void override, so the platform does not wait for it, and the page can
        /// show before the data request finishes.
        /// </summary>
        protected override async void OnAppearing()
        {
            //Stop page updatetimer
            TimerFunction timer = ((App)Application.Current).timerFunction;
            BleCommands bleClass = ((App)App.Current).BleCommands;
            // The page timer is stopped first, so it is not running while the timer data is
            // requested.
            timer.StopPageTimer();

            // Without a Bluetooth connection no request is made, and the page shows whatever
            // values heaterBind already holds.
            if (((App)App.Current).isConnectedtoBluetooth == true)
            {
                await bleClass.HeatingTimersPageData();
            }
        }

        /// <summary>
        /// Stops the page timer again when the page goes away, so it is not left running from this
        /// page.
        /// </summary>
        protected override void OnDisappearing()
        {
            
            ((App)App.Current).timerFunction.StopPageTimer();
        }
        /// <summary>
        /// Pushes a new Menu page on top of the navigation stack each time instead of popping back
        /// to an existing one.
        /// </summary>
        private async void Home_Button(System.Object sender, System.EventArgs e)
        {
            await Navigation.PushAsync(new Menu());
        }
        /// <summary>
        /// Chooses the next page from HeaterModel: models 1, 2 and 3 each open their own heater
        /// page, and any other value, including 0, falls back to the menu.
        /// </summary>
        private async void Next_Page(System.Object sender, System.EventArgs e)
        {
            Binding_Heating bindData = ((App)App.Current).heaterBind;

            if (bindData.HeaterModel == 1)
            {
                await Navigation.PushAsync(new Heating_Page_Alde());
            }
            else if (bindData.HeaterModel == 2)
            {
                await Navigation.PushAsync(new Heating_Page_Truma());
            }
            else if (bindData.HeaterModel == 3)
            {
                await Navigation.PushAsync(new Heating_Page_Whale());
            }
            else
            {
                await Navigation.PushAsync(new Menu());
            }
        }
        /// <summary>
        /// Sends a hot-water command for timer 1, chosen from the heater model and the mode
        /// currently held in WaterTimer1. WaterTimer1 itself is not changed by this method.
        /// </summary>
        private async void WaterBoost1(System.Object sender, System.EventArgs e)
        {
            BleCommands bleClass = ((App)App.Current).BleCommands;
            TimerFunction timer = ((App)Application.Current).timerFunction;
            Binding_Heating bindData = ((App)App.Current).heaterBind;
            // Pauses the shared page timer for the length of the awaited Bluetooth call, and the
            // Start at the end resumes it only after the send completes.
            timer.timer.Stop();

            // Models 1 and 2 use the same mapping: mode 0 sends Normal, mode 1 sends Boost and
            // mode 2 sends Off. Any other mode sends nothing.
            if (bindData.HeaterModel == 1)
            {

                if (bindData.WaterTimer1 == 0)
                {
                    await bleClass.HeatingBoostTimerWaterNormal1();
                }
                else if (bindData.WaterTimer1 == 1)
                {
                    await bleClass.HeatingBoostTimerWaterBoost1();
                }
                else if (bindData.WaterTimer1 == 2)
                {
                    await bleClass.HeatingBoostTimerWaterOff1();
                }
            }
            else if (bindData.HeaterModel == 2)
            {
                if (bindData.WaterTimer1 == 0)
                {
                    await bleClass.HeatingBoostTimerWaterNormal1();
                }
                else if (bindData.WaterTimer1 == 1)
                {
                    await bleClass.HeatingBoostTimerWaterBoost1();
                }
                else if (bindData.WaterTimer1 == 2)
                {
                    await bleClass.HeatingBoostTimerWaterOff1();
                }
            }
            else if (bindData.HeaterModel == 3)
            {
                // Model 3 has no boost branch: mode 0 sends Normal and mode 1 sends the Off
                // command.
                if (bindData.WaterTimer1 == 0)
                {
                    await bleClass.HeatingBoostTimerWaterNormal1();
                }
                else if (bindData.WaterTimer1 == 1)
                {
                    await bleClass.HeatingBoostTimerWaterOff1();
                }
                else
                {
                    await bleClass.HeatingBoostTimerWaterOff1();
                }
            }
            // When HeaterModel is outside 1 to 3, no command is sent and the timer is simply
            // restarted.
            timer.timer.Start();
        }
        /// <summary>
        /// Follows the same model and mode pattern as WaterBoost1, but reads WaterTimer2 and uses
        /// the timer-2 commands.
        /// </summary>
        private async void WaterBoost2(System.Object sender, System.EventArgs e)
        {
            BleCommands bleClass = ((App)App.Current).BleCommands;
            TimerFunction timer = ((App)Application.Current).timerFunction;
            Binding_Heating bindData = ((App)App.Current).heaterBind;

            timer.timer.Stop();
            // For models 1 and 2, WaterTimer2 values 0, 1 and 2 map to Normal, Boost and Off, and
            // any other value sends nothing.
            if (bindData.HeaterModel == 1)
            {
                if (bindData.WaterTimer2 == 0)
                {
                    await bleClass.HeatingBoostTimerWaterNormal2();
                }
                else if (bindData.WaterTimer2 == 1)
                {
                    await bleClass.HeatingBoostTimerWaterBoost2();
                }
                else if (bindData.WaterTimer2 == 2)
                {
                    await bleClass.HeatingBoostTimerWaterOff2();
                }
            }
            else if (bindData.HeaterModel == 2)
            {
                if (bindData.WaterTimer2 == 0)
                {
                    await bleClass.HeatingBoostTimerWaterNormal2();
                }
                else if (bindData.WaterTimer2 == 1)
                {
                    await bleClass.HeatingBoostTimerWaterBoost2();
                }
                else if (bindData.WaterTimer2 == 2)
                {
                    await bleClass.HeatingBoostTimerWaterOff2();
                }
            }
            else if (bindData.HeaterModel == 3)
            {
                if (bindData.WaterTimer2 == 0)
                {
                    await bleClass.HeatingBoostTimerWaterNormal2();
                }
                else if (bindData.WaterTimer2 == 1)
                {
                    await bleClass.HeatingBoostTimerWaterOff2();
                }
                else
                {
                    await bleClass.HeatingBoostTimerWaterOff2();
                }
            }
            timer.timer.Start();
        }
        /// <summary>
        /// Follows the same model and mode pattern as WaterBoost1, but reads WaterTimer3 and uses
        /// the timer-3 commands.
        /// </summary>
        private async void WaterBoost3(System.Object sender, System.EventArgs e)
        {
            BleCommands bleClass = ((App)App.Current).BleCommands;
            TimerFunction timer = ((App)Application.Current).timerFunction;
            Binding_Heating bindData = ((App)App.Current).heaterBind;
            timer.timer.Stop();

            if (bindData.HeaterModel == 1)
            {
                if (bindData.WaterTimer3 == 0)
                {
                    await bleClass.HeatingBoostTimerWaterNormal3();
                }
                else if (bindData.WaterTimer3 == 1)
                {
                    await bleClass.HeatingBoostTimerWaterBoost3();
                }
                else if (bindData.WaterTimer3 == 2)
                {
                    await bleClass.HeatingBoostTimerWaterOff3();
                }
            }
            else if (bindData.HeaterModel == 2)
            {
                if (bindData.WaterTimer3 == 0)
                {
                    await bleClass.HeatingBoostTimerWaterNormal3();
                }
                else if (bindData.WaterTimer3 == 1)
                {
                    await bleClass.HeatingBoostTimerWaterBoost3();
                }
                else if (bindData.WaterTimer3 == 2)
                {
                    await bleClass.HeatingBoostTimerWaterOff3();
                }
            }
            else if (bindData.HeaterModel == 3)
            {
                if (bindData.WaterTimer3 == 0)
                {
                    await bleClass.HeatingBoostTimerWaterNormal3();
                }
                else if (bindData.WaterTimer3 == 1)
                {
                    await bleClass.HeatingBoostTimerWaterOff3();
                }
                else
                {
                    await bleClass.HeatingBoostTimerWaterOff3();
                }
            }
            timer.timer.Start();
        }
        /// <summary>
        /// Follows the same model and mode pattern as WaterBoost1, but reads WaterTimer4 and uses
        /// the timer-4 commands.
        /// </summary>
        private async void WaterBoost4(System.Object sender, System.EventArgs e)
        {
            BleCommands BleClass = ((App)App.Current).BleCommands;
            TimerFunction timer = ((App)Application.Current).timerFunction;
            Binding_Heating bindData = ((App)App.Current).heaterBind;
            timer.timer.Stop();

            if (bindData.HeaterModel == 1)
            {
                if (bindData.WaterTimer4 == 0)
                {
                    await BleClass.HeatingBoostTimerWaterNormal4();
                }
                else if (bindData.WaterTimer4 == 1)
                {
                    await BleClass.HeatingBoostTimerWaterBoost4();
                }
                else if (bindData.WaterTimer4 == 2)
                {
                    await BleClass.HeatingBoostTimerWaterOff4();
                }
            }
            else if (bindData.HeaterModel == 2)
            {
                if (bindData.WaterTimer4 == 0)
                {
                    await BleClass.HeatingBoostTimerWaterNormal4();
                }
                else if (bindData.WaterTimer4 == 1)
                {
                    await BleClass.HeatingBoostTimerWaterBoost4();
                }
                else if (bindData.WaterTimer4 == 2)
                {
                    await BleClass.HeatingBoostTimerWaterOff4();
                }
            }
            else if (bindData.HeaterModel == 3)
            {
                if (bindData.WaterTimer4 == 0)
                {
                    await BleClass.HeatingBoostTimerWaterNormal4();
                }
                else if (bindData.WaterTimer4 == 1)
                {
                    await BleClass.HeatingBoostTimerWaterOff4();
                }
                else
                {
                    await BleClass.HeatingBoostTimerWaterOff4();
                }
            }
            timer.timer.Start();
        }
        /// <summary>
        /// Adds one to HeatingDegreesTimerDaySetting. All four day handlers change this same single
        /// property, which Updatetimes later writes to byte 4 of writeArray176.
        /// </summary>
        void Day_Button_1(System.Object sender, System.EventArgs e)
        {
            Binding_Heating bindData = ((App)App.Current).heaterBind;
            TimerFunction timer = ((App)Application.Current).timerFunction;
            timer.timer.Stop();
            bindData.HeatingDegreesTimerDaySetting = bindData.HeatingDegreesTimerDaySetting + 1;
            timer.timer.Start();
        }
        /// <summary>
        /// Changes the same shared day setting as Day_Button_1, not a value kept for timer 2.
        /// </summary>
        void Day_Button_2(System.Object sender, System.EventArgs e)
        {
            Binding_Heating bindData = ((App)App.Current).heaterBind;
            TimerFunction timer = ((App)Application.Current).timerFunction;
            timer.timer.Stop();
            bindData.HeatingDegreesTimerDaySetting = bindData.HeatingDegreesTimerDaySetting + 1;
            timer.timer.Start();
        }
        /// <summary>
        /// Changes the same shared day setting as Day_Button_1, not a value kept for timer 3.
        /// </summary>
        void Day_Button_3(System.Object sender, System.EventArgs e)
        {
            Binding_Heating bindData = ((App)App.Current).heaterBind;
            TimerFunction timer = ((App)Application.Current).timerFunction;
            timer.timer.Stop();
            bindData.HeatingDegreesTimerDaySetting = bindData.HeatingDegreesTimerDaySetting + 1;
            timer.timer.Start();
        }
        /// <summary>
        /// Changes the same shared day setting as Day_Button_1, not a value kept for timer 4.
        /// </summary>
        void Day_Button_4(System.Object sender, System.EventArgs e)
        {
            Binding_Heating bindData = ((App)App.Current).heaterBind;
            TimerFunction timer = ((App)Application.Current).timerFunction;
            timer.timer.Stop();
            bindData.HeatingDegreesTimerDaySetting = bindData.HeatingDegreesTimerDaySetting + 1;
            timer.timer.Start();
        }
        /// <summary>
        /// Raises timer 1's hour by one per press, so 7 becomes 8. This handler applies no upper
        /// bound, and the bound button text shows the result.
        /// </summary>
        void Hour_Button_1(System.Object sender, System.EventArgs e)
        {
            Binding_Heating bindData = ((App)App.Current).heaterBind;
            TimerFunction timer = ((App)Application.Current).timerFunction;
            timer.timer.Stop();
            bindData.HeaterTimerHour1 = bindData.HeaterTimerHour1 + 1;
            timer.timer.Start();
        }
        /// <summary>
        /// Raises timer 2's hour by one per press, with no bound applied here.
        /// </summary>
        void Hour_Button_2(System.Object sender, System.EventArgs e)
        {
            Binding_Heating bindData = ((App)App.Current).heaterBind; TimerFunction timer = ((App)Application.Current).timerFunction;

            timer.timer.Stop();
            bindData.HeaterTimerHour2 = bindData.HeaterTimerHour2 + 1;
            timer.timer.Start();
        }
        /// <summary>
        /// Raises timer 3's hour by one per press, with no bound applied here.
        /// </summary>
        void Hour_Button_3(System.Object sender, System.EventArgs e)
        {
            Binding_Heating bindData = ((App)App.Current).heaterBind;
            TimerFunction timer = ((App)Application.Current).timerFunction;

            timer.timer.Stop();
            bindData.HeaterTimerHour3 = bindData.HeaterTimerHour3 + 1;
            timer.timer.Start();
        }
        /// <summary>
        /// Raises timer 4's hour by one per press, with no bound applied here.
        /// </summary>
        void Hour_Button_4(System.Object sender, System.EventArgs e)
        {
            Binding_Heating bindData = ((App)App.Current).heaterBind;
            TimerFunction timer = ((App)Application.Current).timerFunction;

            timer.timer.Stop();
            bindData.HeaterTimerHour4 = bindData.HeaterTimerHour4 + 1;
            timer.timer.Start();
        }
        /// <summary>
        /// Minutes move in 15-minute steps, so 30 becomes 45. This handler applies no bound, so any
        /// wrap past the hour is not done here.
        /// </summary>
        void Minute_Button_1(System.Object sender, System.EventArgs e)
        {
            Binding_Heating bindData = ((App)App.Current).heaterBind;
            TimerFunction timer = ((App)Application.Current).timerFunction;

            timer.timer.Stop();
            bindData.HeaterTimerMinute1 = bindData.HeaterTimerMinute1 + 15;

            timer.timer.Start();
        }
        /// <summary>
        /// Moves timer 2's minutes in 15-minute steps, with no bound applied here.
        /// </summary>
        void Minute_Button_2(System.Object sender, System.EventArgs e)
        {
            TimerFunction timer = ((App)Application.Current).timerFunction;
            Binding_Heating bindData = ((App)App.Current).heaterBind;

            timer.timer.Stop();
            bindData.HeaterTimerMinute2 = bindData.HeaterTimerMinute2 + 15;

            timer.timer.Start();
        }
        /// <summary>
        /// Moves timer 3's minutes in 15-minute steps, with no bound applied here.
        /// </summary>
        void Minute_Button_3(System.Object sender, System.EventArgs e)
        {
            TimerFunction timer = ((App)Application.Current).timerFunction;
            Binding_Heating bindData = ((App)App.Current).heaterBind;

            timer.timer.Stop();
            bindData.HeaterTimerMinute3 = bindData.HeaterTimerMinute3 + 15;

            timer.timer.Start();
        }
        /// <summary>
        /// Moves timer 4's minutes in 15-minute steps, with no bound applied here.
        /// </summary>
        void Minute_Button_4(System.Object sender, System.EventArgs e)
        {
            TimerFunction timer = ((App)Application.Current).timerFunction;
            Binding_Heating bindData = ((App)App.Current).heaterBind;

            timer.timer.Stop();
            bindData.HeaterTimerMinute4 = bindData.HeaterTimerMinute4 + 15;

            timer.timer.Start();
        }
        /// <summary>
        /// Adds one degree to timer 1, then asks runCommand to send it under a command name and
        /// page tag instead of awaiting a Bluetooth call directly. The page timer is stopped here
        /// and is not restarted within this method.
        /// </summary>
        void Tempurature_Button_1(System.Object sender, System.EventArgs e)
        {
            RunCommandButtonTimer runCommand = ((App)App.Current).runCommand;
            TimerFunction timer = ((App)Application.Current).timerFunction;
            Binding_Heating bindData = ((App)App.Current).heaterBind;

            timer.timer.Stop();
            bindData.HeatingDegrees1 = bindData.HeatingDegrees1 + 1;
            // All four temperature handlers pass the same command name, so a single send covers
            // the temperatures of every timer rather than one per row.
            runCommand.RunCommand("HeatingPageTimersTemperatureSendData", "heatingpage");

        }
        /// <summary>
        /// Follows the same pattern as Tempurature_Button_1 for HeatingDegrees2.
        /// </summary>
        void Tempurature_Button_2(System.Object sender, System.EventArgs e)
        {
            RunCommandButtonTimer runCommand = ((App)App.Current).runCommand;
            TimerFunction timer = ((App)Application.Current).timerFunction;
            Binding_Heating bindData = ((App)App.Current).heaterBind;

            timer.timer.Stop();
            bindData.HeatingDegrees2 = bindData.HeatingDegrees2 + 1;
            runCommand.RunCommand("HeatingPageTimersTemperatureSendData", "heatingpage");
        }
        /// <summary>
        /// Follows the same pattern as Tempurature_Button_1 for HeatingDegrees3.
        /// </summary>
        void Tempurature_Button_3(System.Object sender, System.EventArgs e)
        {
            RunCommandButtonTimer runCommand = ((App)App.Current).runCommand;
            TimerFunction timer = ((App)Application.Current).timerFunction;
            Binding_Heating bindData = ((App)App.Current).heaterBind;

            timer.timer.Stop();
            bindData.HeatingDegrees3 = bindData.HeatingDegrees3 + 1;
            runCommand.RunCommand("HeatingPageTimersTemperatureSendData", "heatingpage");
        }
        /// <summary>
        /// Follows the same pattern as Tempurature_Button_1 for HeatingDegrees4.
        /// </summary>
        void Tempurature_Button_4(System.Object sender, System.EventArgs e)
        {
            RunCommandButtonTimer runCommand = ((App)App.Current).runCommand;
            TimerFunction timer = ((App)Application.Current).timerFunction;
            Binding_Heating bindData = ((App)App.Current).heaterBind;

            timer.timer.Stop();
            bindData.HeatingDegrees4 = bindData.HeatingDegrees4 + 1;
            runCommand.RunCommand("HeatingPageTimersTemperatureSendData", "heatingpage");
        }
        /// <summary>
        /// Saves all four timer start times in one message. Each hour and minute pair is converted
        /// by the page's ConvertHeaterTimerBytesToTime instance, the four results and the day
        /// setting are placed in bytes 4 to 8 of the shared writeArray176, and then the send is
        /// awaited.
        /// </summary>
        private async void Updatetimes(System.Object sender, System.EventArgs e)
        {
            Binding_Heating bindData = ((App)App.Current).heaterBind;
            BleCommands bleClass = ((App)App.Current).BleCommands;
            TimerFunction timer = ((App)Application.Current).timerFunction;
            ReadWriteArrays bytes = ((App)App.Current).writeToArray;

            timer.timer.Stop();

            // These values are read through App.Current.heaterBind, which is the same object
            // already held in bindData.
            int hoursOne = ((App)App.Current).heaterBind.HeaterTimerHour1;
            int minutesOne = ((App)App.Current).heaterBind.HeaterTimerMinute1;
            int hoursTwo = ((App)App.Current).heaterBind.HeaterTimerHour2;
            int minutesTwo = ((App)App.Current).heaterBind.HeaterTimerMinute2;
            int hoursThree = ((App)App.Current).heaterBind.HeaterTimerHour3;
            int minutesThree = ((App)App.Current).heaterBind.HeaterTimerMinute3;
            int hoursFour = ((App)App.Current).heaterBind.HeaterTimerHour4;
            int minutesFour = ((App)App.Current).heaterBind.HeaterTimerMinute4;

            // Each pair becomes one int, and that int must fit in a byte for the step below to
            // keep it whole.
            int convertOne = math.ConvertTimeToBytes(hoursOne, minutesOne);
            int convertTwo = math.ConvertTimeToBytes(hoursTwo, minutesTwo);
            int convertZhree = math.ConvertTimeToBytes(hoursThree, minutesThree);
            int convertFour = math.ConvertTimeToBytes(hoursFour, minutesFour);

            // The byte casts keep only the low 8 bits, so an int of 300 is stored as 44 and an int
            // of -1 as 255. The day setting and the converted times must stay within 0 to 255 to
            // arrive unchanged.
            bytes.writeArray176[4] = (byte)bindData.HeatingDegreesTimerDaySetting;
            bytes.writeArray176[5] = (byte)convertOne;
            bytes.writeArray176[6] = (byte)convertTwo;
            bytes.writeArray176[7] = (byte)convertZhree;
            bytes.writeArray176[8] = (byte)convertFour;

            // All five slots are written before this await, so the send runs only after the array
            // holds the new values.
            await bleClass.HeatingPageTimersSendData();

            // The page timer restarts only after the send has completed, because of the await
            // above.
            timer.timer.Start();

        }

        /// <summary>
        /// Requests the timer data again on demand. Unlike OnAppearing, it does not check
        /// isConnectedtoBluetooth first, and it pauses the page timer around the request.
        /// </summary>
        private async void LoadSettings(System.Object sender, System.EventArgs e)
        {
            Binding_Heating bindData = ((App)App.Current).heaterBind;
            BleCommands bleClass = ((App)App.Current).BleCommands;
            TimerFunction timer = ((App)Application.Current).timerFunction;
            timer.timer.Stop();

            await bleClass.HeatingTimersPageData();

            timer.timer.Start();
        }
    }
}

/*
 * Connects this page to the app-wide Binding_Alko object: the constructor makes it the binding
 * context and starts its stopwatches, and OnAppearing starts Bluetooth updates and the page timer
 * only when a connection exists. The alerts, statistics and close handlers pause the shared
 * timerFunction timer while they flip a binding flag. The two clear handlers delete saved history
 * text files from the documents folder and zero the matching counts, so the popup labels bound to
 * them show zero. The home handler stops timers and pushes a new Menu page.
 */
using System;
using System.IO;
using LanleRex.Bluetooth;
using LanleRex.BindingEngine;
using LanleRex.Functions;
using LanleRex.Bluetooth_Stuff;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanleRex.New_UI_Pages.AlKo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlKo_Page : ContentPage
    {
        /// <summary>
        /// Base folder for every history file path built in ClearCurrentButton and ClearAllButton.
        /// </summary>
        string documentsPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        public AlKo_Page()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            // The binding object comes from App rather than being created here, so its values
            // outlive this page and are shared with every new AlKo_Page instance.
            Binding_Alko binds = (App.Current as App).alkoBind;
            BindingContext = binds;

            // The stopwatch is stopped before it is started again; it is not reset here, so only
            // the clear handlers set it back to zero.
            binds.stopwatch.Stop();
            binds.stopwatch.Start();
            binds.stopwatchTimerUpdate.Start();

        }

        bool isPageShown;

        /// <summary>
        /// Runs each time the page is shown. The stopwatch always resumes; with no Bluetooth connection
        /// nothing else starts, and the page shows whatever the shared binding object already holds.
        /// </summary>
        protected override async void OnAppearing()
        {
            isPageShown = true;
            TimerFunctionALKo timer = (App.Current as App).TimerFunctionALKo;
            BleCommands BLE = (App.Current as App).BleCommands;
            Bluetooth_functions ble = (App.Current as App).bluetooth;
            (App.Current as App).alkoBind.stopwatch.Start();

            if ((App.Current as App).isConnectedtoBluetooth == true)
            {
                // Both awaits finish before InitializeTimer runs, so the page timer starts only
                // after updates have begun and the page data has been requested.
                await ble.StartUpdate();
                await BLE.AlkoPageData();
                if (isPageShown) timer.InitializeTimer(100f);
            }
        }
        /// <summary>
        /// Stops the ALKo page timer and the stopwatch but leaves stopwatchTimerUpdate running;
        /// only Home_Button stops that one.
        /// </summary>
        protected override void OnDisappearing()
        {
            isPageShown = false;
            Binding_Alko binds = (App.Current as App).alkoBind;
            (App.Current as App).TimerFunctionALKo.StopPageTimer();
            binds.stopwatch.Stop();
        }

        private async void Home_Button(object sender, EventArgs e)
        {
            Binding_Alko binds = (App.Current as App).alkoBind;
            Bluetooth_functions bluetooth = (App.Current as App).bluetooth;
            TimerFunction timerFunction = (App.Current as App).timerFunction;
            // Acts on timerFunction, not TimerFunctionALKo: its interval is changed before
            // StopPageTimer is called.
            timerFunction.timer.Interval = 100000000;
            timerFunction.StopPageTimer();
            binds.stopwatchTimerUpdate.Stop();
            // Pushes a new Menu onto the navigation stack instead of popping this page, so
            // OnDisappearing runs as this page is covered.
            await this.Navigation.PushAsync(new Menu());
        }

        private void AlertsButton(object sender, EventArgs e)
        {
            Binding_Alko binds = (App.Current as App).alkoBind;
            BleCommands BLE = (App.Current as App).BleCommands;
            TimerFunction timerFunction = (App.Current as App).timerFunction;

            // The stop and start pair brackets the flag change, so the timer does not run while
            // IsNotificationsEnabled flips.
            timerFunction.timer.Stop();
            binds.IsNotificationsEnabled = !binds.IsNotificationsEnabled;
            timerFunction.timer.Start();
        }

        private void StatisticsButton(object sender, EventArgs e)
        {
            Binding_Alko binds = (App.Current as App).alkoBind;
            BleCommands BLE = (App.Current as App).BleCommands;
            TimerFunction timerFunction = (App.Current as App).timerFunction;
            timerFunction.timer.Stop();
            // Flips TextBoxPopUp, which the popup's IsVisible is bound to, so repeated taps open
            // and close the history popup.
            binds.TextBoxPopUp = !binds.TextBoxPopUp;
            timerFunction.timer.Start();
        }

        private void ClosePopup(object sender, EventArgs e)
        {
            Binding_Alko binds = (App.Current as App).alkoBind;
            BleCommands BLE = (App.Current as App).BleCommands;
            TimerFunction timerFunction = (App.Current as App).timerFunction;

            timerFunction.timer.Stop();
            // Makes the same flip as StatisticsButton, so Close hides the popup only while it is
            // shown.
            binds.TextBoxPopUp = !binds.TextBoxPopUp;
            timerFunction.timer.Start();
        }

        private void ClearCurrentButton(object sender, EventArgs e)
        {
            Binding_Alko binds = (App.Current as App).alkoBind;
            BleCommands BLE = (App.Current as App).BleCommands;
            TimerFunction timerFunction = (App.Current as App).timerFunction;
            // The timer stays stopped until the deletes and resets below are done and is restarted
            // as the last step.
            timerFunction.timer.Stop();


            string currentAtcError = Path.Combine(documentsPath, "_currentAtcError.txt");
            string currentInterventions = Path.Combine(documentsPath, "_currentInterventions.txt");
            string currentEvents = Path.Combine(documentsPath, "_currentEvents.txt");

            //Restart Timer
            binds.stopwatch.Reset();
            // Reset sets the journey stopwatch back to zero before it starts again, so the current
            // duration counts from this clear.
            binds.stopwatch.Start();

            // Delete databases
            File.Delete(currentAtcError);
            File.Delete(currentInterventions);
            File.Delete(currentEvents);

            // Clear out current saved values
            binds.CurrentErrors = "0";
            binds.CurrentErrorsInt = 0;
            binds.CurrentInterventions = "0";
            binds.CurrentInterventionsInt = 0;
            binds.CurrentEvents = "0";
            binds.CurrentEventsInt = 0;
            timerFunction.timer.Start();
        }

        private void ClearAllButton(object sender, EventArgs e)
        {
            Binding_Alko binds = (App.Current as App).alkoBind;
            BleCommands BLE = (App.Current as App).BleCommands;
            TimerFunction timerFunction = (App.Current as App).timerFunction;
            timerFunction.timer.Stop();

            string currentAtcError = Path.Combine(documentsPath, "_currentAtcError.txt");
            string currentInterventions = Path.Combine(documentsPath, "_currentInterventions.txt");
            string currentEvents = Path.Combine(documentsPath, "_currentEvents.txt");

            string totalAtcError = Path.Combine(documentsPath, "_totalAtcError.txt");
            string totalInterventions = Path.Combine(documentsPath, "_totalInterventions.txt");
            string totalEvents = Path.Combine(documentsPath, "_totalEvents.txt");
            string totalTimeHour = Path.Combine(documentsPath, "_totalTimeHour.txt");
            string totalTimeMinute = Path.Combine(documentsPath, "_totalTimeMinute.txt");
            string totalTimeSecond = Path.Combine(documentsPath, "_totalTimeSecond.txt");

            //Restart Timer
            binds.stopwatch.Reset();
            binds.stopwatch.Start();

            // Delete databases
            File.Delete(totalTimeHour);
            File.Delete(totalTimeMinute);
            File.Delete(totalTimeSecond);
            File.Delete(currentAtcError);
            File.Delete(currentInterventions);
            File.Delete(currentEvents);
            File.Delete(totalAtcError);
            File.Delete(totalInterventions);
            File.Delete(totalEvents);

            // Clear out current saved values
            binds.CurrentErrors = "0";
            binds.CurrentErrorsInt = 0;
            binds.CurrentInterventions = "0";
            binds.CurrentInterventionsInt = 0;
            binds.CurrentEvents = "0";
            binds.CurrentEventsInt = 0;

            // Clear out total saved values
            binds.TotalErrors = "0";
            binds.TotalErrorsInt = 0;
            binds.TotalInterventions = "0";
            binds.TotalInterventionsInt = 0;
            binds.TotalEvents = "0";
            binds.TotalEventsInt = 0;
            // Total time is held as separate hour, minute and second ints, each zeroed to match
            // the deleted time files.
            binds.TotalTimeHour = 0;
            binds.TotalTimeMinute = 0;
            binds.TotalTimeSecond = 0;

            timerFunction.timer.Start();
        }
    }
}

/*
 * Polls page data from the power unit on a repeating timer. InitializeTimer attaches the handler,
 * caps the interval at 12 seconds and starts the timer. Each tick awaits BleCommands.AlkoPageData
 * unless the busy flag shows an earlier read. StopPageTimer detaches the handler and, when a read is
 * in progress, sets a stop flag that the running RunPageReadBleCommand handles by calling StopUpdate
 * and clearing it; when no read is in progress it calls StopUpdate itself.
 */
using LanleRex.Bluetooth;
using LanleRex.BindingEngine;
using System;
using System.Threading.Tasks;
using System.Timers;
using Xamarin.Forms;

namespace LanleRex.Functions
{
    public class TimerFunctionALKo 
    {
        public System.Timers.Timer timer;
        public bool isStopComamand;
        public bool isTaskRunning;
        bool isBusy;
        float timerRefresh;
        bool isRunning;
        public bool checkIfFirstTime = true;
        

        public TimerFunctionALKo()
        {

            timer = new System.Timers.Timer();
            // Removing before adding leaves exactly one subscription even when this code runs
            // again.
            timer.Elapsed -= StartPageRefreshTimerAsync;
            timer.Elapsed += StartPageRefreshTimerAsync;

        }

         public void StopPageTimer()
        {
            bool readInProgress = isTaskRunning;
            timer.Elapsed -= StartPageRefreshTimerAsync;
            isTaskRunning = true;
            if (readInProgress)
            {
                isStopComamand = true;
            }
            else
            {
                _ = ((App)Application.Current).bluetooth.StopUpdate();
            }
        }

        /// <summary>
        /// Also clears isTaskRunning so that the next tick can read.
        /// </summary>
        public void InitializeTimer(float countdownTimeMilliseconds)
        {
            float localRefreshTime = countdownTimeMilliseconds;
            
            timer.Elapsed -= StartPageRefreshTimerAsync;
            timer.Elapsed += StartPageRefreshTimerAsync;
            isTaskRunning = false;
            isStopComamand = false;
            // Values above 12000 ms are cut to 12000, so 20000 gives a 12-second interval.
            if (countdownTimeMilliseconds > 12000)
            {
                timerRefresh = 12000;
            }
            else
            {
                timerRefresh = localRefreshTime;
            }


            if (timer != null)
            {
               
                this.isRunning = true;
                timer.Enabled = true;
                timer.Interval = timerRefresh;
                timer.Start();
                timer.AutoReset = true;
                
            }


        }



        private async Task RunPageReadBleCommand()
        {
             // The same remove-then-add on each tick keeps at most one subscription.
             timer.Elapsed -= StartPageRefreshTimerAsync;
            timer.Elapsed += StartPageRefreshTimerAsync;
            // A tick that sees the flag set skips the read instead of starting a second one.
            if (isTaskRunning ==false)
            {
                isTaskRunning = true;
                await ((App)Application.Current).BleCommands.AlkoPageData();
                isTaskRunning = false;
            }      
            // The stop request is handled after any read in this call has finished.
            if(isStopComamand == true)
            {
                await ((App)Application.Current).bluetooth.StopUpdate();
                isStopComamand = false;
            }
          
        }

        private async void StartPageRefreshTimerAsync(Object source, ElapsedEventArgs e)
        {
            await RunPageReadBleCommand();
        }


    }
}

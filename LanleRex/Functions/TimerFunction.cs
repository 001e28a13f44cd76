/*
 * The page refresh timer that App holds. A page starts it with its own name; each tick awaits that
 * page's read sequence in BleCommands unless the previous one is still running. StopPageTimer
 * detaches the handler and asks the next tick to stop the notifications; StartPageTimer picks the
 * same page up again. The interval is capped at 12 seconds, as in TimerFunctionALKo.
 */
using System;
using System.Threading.Tasks;
using System.Timers;
using Xamarin.Forms;

namespace LanleRex
{
    public class TimerFunction
    {
        public System.Timers.Timer timer = new System.Timers.Timer();
        public bool isStopComamand;
        public bool isTaskRunning;
        public string pageName;

        public void InitializeTimer(string page, float countdownTimeMilliseconds)
        {
            pageName = page;
            timer.Interval = Math.Min(countdownTimeMilliseconds, 12000);
            timer.AutoReset = true;
            StartPageTimer();
        }

        public void StartPageTimer()
        {
            timer.Elapsed -= StartPageRefreshTimerAsync;
            timer.Elapsed += StartPageRefreshTimerAsync;
            isTaskRunning = false;
            isStopComamand = false;
            timer.Start();
        }

        public void StopPageTimer()
        {
            timer.Elapsed -= StartPageRefreshTimerAsync;
            isTaskRunning = true;
            isStopComamand = true;
        }

        public Task RunPageData()
        {
            var commands = ((App)Application.Current).BleCommands;
            switch (pageName)
            {
                case "MainMenuPageData": return commands.MainMenuPageData();
                case "PowerPage1": return commands.PowerPage1();
                case "PowerPage2": return commands.PowerPage2();
                case "LightingPage1": return commands.lightingPage1();
                case "waterPage": return commands.WaterPageData();
                case "heatingPage": return commands.HeatingPageData();
                case "airconPage": return commands.AirconPageData();
                case "fridgePage": return commands.FridgePageData();
                case "radioPage": return commands.RadioPageData();
                default: return Task.CompletedTask;
            }
        }

        private async void StartPageRefreshTimerAsync(object source, ElapsedEventArgs e)
        {
            if (!isTaskRunning)
            {
                isTaskRunning = true;
                await RunPageData();
                isTaskRunning = false;
            }
            if (isStopComamand)
            {
                await ((App)Application.Current).bluetooth.StopUpdate();
                isStopComamand = false;
            }
        }
    }
}

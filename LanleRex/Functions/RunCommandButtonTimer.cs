/*
 * Delays Bluetooth commands sent from buttons. Each RunCommand call stores a command name and a
 * page name, sets a count of 2 and starts a one-second timer. When the count reaches 0, the timer
 * handler stops the timer, picks the branch for the page and copies any needed values from the
 * page bindings into the shared write arrays. It then awaits the matching BleCommands method and
 * restarts the timer held by the app's timerFunction. Each call overwrites the stored names, so
 * only the last command given before the count ends is sent.
 */
using LanleRex.Bluetooth;
using LanleRex.BindingEngine;
using LanleRex.Data;
using System;
using System.Threading.Tasks;
using System.Timers;
using Xamarin.Forms;
using System.Linq;

namespace LanleRex.Functions
{
    public class RunCommandButtonTimer
    {
        /// <summary>
        /// Ticks every second while it runs. AutoReset keeps it ticking until the handler stops it
        /// at zero.
        /// </summary>
        Timer countdown = new Timer();
        /// <summary>
        /// Ticks left before sending. RunCommand sets it to 2 and each tick subtracts 1.
        /// </summary>
        public float countdownValue;
        
        Task BLECommand;

        //Page reading Commands
        string PowerACLimit = "PowerACLimit";
        /// <summary>
        /// Names that callers pass as BleCommand; the handler compares the stored name with these
        /// by exact string match.
        /// </summary>
        string BleDimmer1LightPower = "BleDimmer1LightPower";
        string BleDimmer2LightPower = "BleDimmer2LightPower";
        string BleDimmer1Level = "BleDimmer1Level";
        string BleDimmer2Level = "BleDimmer2Level";
        string FridgeSettingsButtonValue = "FridgeSettingsButtonValue";
        string HeatingOverrideButtonsValue = "HeatingOverrideButtonsValue";
        string HeatingPageTimersTemperatureSendData = "HeatingPageTimersTemperatureSendData";
        string RadioVolume = "RadioVolume";
        string RadioSeek = "RadioSeek";
        string RadioDABSeek = "RadioDABSeek";
        string RadioDABEnsembleSeek = "RadioDABEnsembleSeek";
        string AirconTemperature = "AirconTemperature";
        string AirconFanSpeed = "AirconFanSpeed";



        //Commands
        float tempLimitValue;
        /// <summary>
        /// The last command and page from RunCommand, plus the aircon values read in the aircon
        /// branch, which persist between runs.
        /// </summary>
        string tempBleCommand;
        string tempPageToReadFrom;
        int tempTeperatureVaue;
        int tempFanspeedVaue;


        /// <summary>
        /// The timer is set up here but not started; RunCommand starts it.
        /// </summary>
        public RunCommandButtonTimer()
        {
            countdown.Interval = 1000;
            countdown.AutoReset = true;
            countdown.Elapsed += TimerOnElapsed;
        }

        /// <summary>
        /// A call while the timer is running replaces the pending command and restores the count,
        /// so the send waits for two more ticks.
        /// </summary>
        public void RunCommand(string BleCommand, string PageToReadFrom)
        {
            tempBleCommand = BleCommand;
            tempPageToReadFrom = PageToReadFrom;
            countdownValue = 2;
            countdown.Start();
        }



        /// <summary>
        /// Stops the timer without resetting countdownValue; the next RunCommand sets it back to 2.
        /// </summary>
        public void ResetCountDown()
        {
            countdown.Stop();

        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so this handler runs off the
        /// UI thread.
        /// </summary>
        private async void TimerOnElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            this.countdownValue--;
            // After RunCommand, the first tick leaves 1 and the second leaves 0, which triggers
            // the send.
            if (this.countdownValue <= 0)
            {
                var timer = ((App)App.Current).timerFunction;
                var BleCommands = ((App)Application.Current).BleCommands;
                // Stopping here keeps later ticks out of this branch while the command is awaited,
                // and the count is reset for the next RunCommand.
                countdown.Stop();
                countdownValue = 2;
                
                // Page names must match exactly. An unknown page or command sends nothing but
                // still reaches the timer restart at the end.
                if(tempPageToReadFrom =="power")
                {
                    var power = ((App)App.Current).powerBind;
                    if(tempBleCommand == PowerACLimit)
                    {
                        await BleCommands.PowerACLimit();
                    }
                }
                else if (tempPageToReadFrom == "lighting")
                {
                    var Light = ((App)App.Current).lightbind;
                    if (tempBleCommand == BleDimmer1Level)
                    {
                        await BleCommands.BleDimmer1Level();
                    }
                    else if (tempBleCommand == BleDimmer2Level)
                    {
                        await BleCommands.BleDimmer2Level();
                    }

                 }
                else if (tempPageToReadFrom == "heating")
                {
                    var Light = ((App)App.Current).lightbind;
                   
                    if (tempBleCommand == HeatingOverrideButtonsValue)
                    {
                       
                        await BleCommands.HeatingOverrideButtonsValue();
                    }

                }
                else if (tempPageToReadFrom == "fridge")
                {
                    var Light = ((App)App.Current).lightbind;
                    if (tempBleCommand == FridgeSettingsButtonValue)
                    {                       
                        await BleCommands.FridgeSettingsButtonValue();
                    }
                }
               
                else if(tempPageToReadFrom == "heatingpage")
                {
                    var binding = ((App)App.Current).heaterBind;
                    var writeArray = ((App)Application.Current).writeToArray;
                    // Copies the four heating degrees into bytes 5 to 8 of the 177 array. If
                    // Convert.ToByte rejects a value, copying stops at that byte and the send
                    // below still goes ahead.
                    try
                    {

                    //Read the values from the app and put them into the writing arrays
                    var tempHeaterTemp1 = binding.HeatingDegrees1;
                    var tempHeaterTemp2 = binding.HeatingDegrees2;
                    var tempHeaterTemp3 = binding.HeatingDegrees3;
                    var tempHeaterTemp4 = binding.HeatingDegrees4;
                   

                    writeArray.writeArray177[5] = Convert.ToByte(tempHeaterTemp1);
                    writeArray.writeArray177[6] = Convert.ToByte(tempHeaterTemp2);
                    writeArray.writeArray177[7] = Convert.ToByte(tempHeaterTemp3);
                    writeArray.writeArray177[8] = Convert.ToByte(tempHeaterTemp4);
                    }
                    catch(Exception ex)
                    {

                    }

                    if (tempBleCommand == HeatingPageTimersTemperatureSendData)
                    {
                        
                        await BleCommands.HeatingPageTimersTemperatureSendData();
                    }

                }
               
                else if(tempPageToReadFrom =="radio")
                {
                    // Byte 8 of the 144 array takes the radio's LastCommand before any radio
                    // command is sent.
                    var radio = ((App)App.Current).radioBind;

                    ((App)Application.Current).writeToArray.writeArray144[8] = (byte)radio.LastCommand;
                    if (tempBleCommand == RadioVolume)
                     {
                       await BleCommands.RadioVolume();
                     }
                     else if (tempBleCommand == RadioSeek)
                     {
                       await BleCommands.RadioSeek();
                     }
              
                     else if (tempBleCommand == RadioDABEnsembleSeek)
                     {
                       await BleCommands.RadioDABEnsembleSeek();
                     }
                }
               

                else if (tempPageToReadFrom == "aircon")
                {
                    // CoolCIBus values 1 to 5 choose which aircon binding supplies the temperature
                    // and fan speed; any other value keeps the values from the previous run.
                    var airconType = ((App)App.Current).mainMenuBind.CoolCIBus;
                    if (airconType == 1)
                    {
                        var binding = ((App)App.Current).airConAventaC;
                        tempTeperatureVaue = binding.AirconTargetTemp;
                        tempFanspeedVaue = binding.AirconFanspeed;
                    }
                    else if (airconType == 2)
                    {
                        var binding = ((App)App.Current).airConditioningBind;
                        tempTeperatureVaue = binding.AirconTargetTemp;
                        tempFanspeedVaue = binding.AirconFanspeed;
                    }
                    else if (airconType == 3)
                    {
                        var binding = ((App)App.Current).airConAventaE;
                        tempTeperatureVaue = binding.AirconTargetTemp;
                        tempFanspeedVaue = binding.AirconFanspeed;
                    }
                    else if (airconType == 4)
                    {
                        var binding = ((App)App.Current).airConTrumaSaphirCRC;
                        tempTeperatureVaue = binding.AirconTargetTemp;
                        tempFanspeedVaue = binding.AirconFanspeed;
                    }
                    else if (airconType == 5)
                    {
                        var binding = ((App)App.Current).airConTrumaSaphirC;
                        tempTeperatureVaue = binding.AirconTargetTemp;
                        tempFanspeedVaue = binding.AirconFanspeed;
                    }
                    if (tempBleCommand == AirconTemperature)
                    {

                        // Only the value for the chosen command is sent. In the default unchecked
                        // context the byte cast keeps the low 8 bits, so 260 would send 4.
                        await BleCommands.AirconTemperature((byte)tempTeperatureVaue);
                    }

                    else if (tempBleCommand == AirconFanSpeed)
                    {
                        await BleCommands.AirconFanSpeed((byte)tempFanspeedVaue);
                    }
                }
                // Runs after every branch, including when nothing was sent.
                timer.timer.Start();
            }
        }
    }
}

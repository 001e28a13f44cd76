/*
 * Turns UI actions into writes over the Bluetooth link and then asks the control unit for status
 * frames, using the bluetooth and writeToArray objects held on the running App. Each ReadIdNN
 * method requests one status ID, and the PageData methods chain several of these when a page needs
 * fresh values. Most command methods await one BLEWriteData call, then await ReadId107 and the
 * reads for the area they changed; below, "index" means the fourth argument of BLEWriteData and
 * "value" the fifth. Within one method every call is awaited in turn, so its write and reads go
 * out one after another, never overlapping. Values chosen in the UI are taken from binding objects
 * on App (lightbind, powerBind, heaterBind, fridgeBind, radioBind) at the moment the method runs.
 */
using LanleRex.Data;
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using static LanleRex.Data.CanIDs;
using static LanleRex.Functions.PsuCommands;

namespace LanleRex.Bluetooth
{
    /// <summary>
    /// Keeps no connection of its own. Every method looks up Application.Current cast to App each
    /// time it runs, so Application.Current must be an App whose bluetooth, writeToArray and
    /// binding members are already set; otherwise the cast yields null and the member access throws
    /// NullReferenceException.
    /// </summary>
    public class BleCommands
    {
        private BlockingCollection<Func<Task>> queue = new BlockingCollection<Func<Task>>();
        static byte Buffer => CanIDs.Buffer;

        #region Commands

        /// <summary>
        /// Awaits ScanAndConnect and hands back its bool unchanged; Task.FromResult wraps a result
        /// that is already known, so callers see the same true or false as the bluetooth object
        /// reports.
        /// </summary>
        public async Task<bool> ConnectToBluetoothDevice()
        {
            return await Task.FromResult(await (Application.Current as App).bluetooth.ScanAndConnect());
        }

        /// <summary>
        /// Passes straight through to the bluetooth object's QuickConnect; unlike
        /// ConnectToBluetoothDevice, no success flag comes back to the caller, so callers learn the
        /// outcome only from later state or an exception.
        /// </summary>
        public async Task QuickConnect()
        {
            await (Application.Current as App).bluetooth.QuickConnect();
        }

        /// <summary>
        /// Delegates teardown of the link to the bluetooth object's DisconnectBLE; nothing in this
        /// class needs resetting afterwards because it holds no link state.
        /// </summary>
        public async Task DisconnectFromBluetoothDevice()
        {
            await (Application.Current as App).bluetooth.DisconnectBLE();
        }

        #region ReadMessages

        /// <summary>
        /// The status read that most commands issue first after their write. Unlike ReadId50 to
        /// ReadId216, it does not send readArrayBuffer; it goes through writeArray11 with Buffer,
        /// index 4 and ID107 as the value, the same call shape as command writes such as
        /// TurnPowerOn. It also passes true as the last argument, where ReadId106 passes false.
        /// </summary>
        public async Task ReadId107()
        {
            SemaphoreSlim ble107 = new SemaphoreSlim(1, 1);
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var Array = (Application.Current as App).writeToArray;
            await ble107.WaitAsync();
            try
            {
                // ID107 travels in the value position here, not as the second argument as in the
                // readArrayBuffer reads further down.
                await BlueToothFunctions.BLEWriteData(Array.writeArray11, Buffer, false, 4, ID107, true);
            }
            finally
            {
                ble107.Release(1);
            }
        }

        /// <summary>
        /// Uses the same writeArray11 shape and index 4 as ReadId107, with ID106 as the value and
        /// false as the final argument. The timer methods call it in place of ReadId107, before
        /// ReadId136, ReadId137 or ReadId138.
        /// </summary>
        public async Task ReadId106()
        {
            SemaphoreSlim ble106 = new SemaphoreSlim(1, 1);
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var Array = (Application.Current as App).writeToArray;
            await ble106.WaitAsync();
            try
            {
                await BlueToothFunctions.BLEWriteData(Array.writeArray11, Buffer, false, 4, ID106, false);
            }
            finally
            {
                ble106.Release(1);
            }
        }

        /// <summary>
        /// Pattern shared by every read from here to ReadId216: readArrayBuffer, the ID as second
        /// argument, then true, 0, 0 and false. Only the ID differs between these methods. ID50 is
        /// read back after the awning, pump, tank-fill and battery-select commands.
        /// </summary>
        public async Task ReadId50()
        {
            SemaphoreSlim ble50 = new SemaphoreSlim(1, 1);
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            await ble50.WaitAsync();
            try
            {
                await BlueToothFunctions.BLEWriteData(ReadWriteArrays.readArrayBuffer, ID50, true, 0, 0, false);
            }
            finally
            {
                ble50.Release(1);
            }
        }

        /// <summary>
        /// ID51 is read back after dimmer level and power writes, battery select, tank fill and
        /// both override toggles, and also by several page loads.
        /// </summary>
        public async Task ReadId51()
        {
            SemaphoreSlim ble51 = new SemaphoreSlim(1, 1);
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            await ble51.WaitAsync();
            try
            {
                await BlueToothFunctions.BLEWriteData(ReadWriteArrays.readArrayBuffer, ID51, true, 0, 0, false);
            }
            finally
            {
                ble51.Release(1);
            }
        }

        /// <summary>
        /// ID52 is read back after the boost writes for Alde and Truma water, the override value
        /// write and the heating mode changes.
        /// </summary>
        public async Task ReadId52()
        {
            SemaphoreSlim ble52 = new SemaphoreSlim(1, 1);
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            await ble52.WaitAsync();
            try
            {
                await BlueToothFunctions.BLEWriteData(ReadWriteArrays.readArrayBuffer, ID52, true, 0, 0, false);
            }
            finally
            {
                ble52.Release(1);
            }
        }

        /// <summary>
        /// ID53 is read back after the waste dump toggle, override 2 toggle, and manual and timer
        /// heating mode writes.
        /// </summary>
        public async Task ReadId53()
        {
            SemaphoreSlim ble53 = new SemaphoreSlim(1, 1);
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            await ble53.WaitAsync();
            try
            {
                await BlueToothFunctions.BLEWriteData(ReadWriteArrays.readArrayBuffer, ID53, true, 0, 0, false);
            }
            finally
            {
                ble53.Release(1);
            }
        }

        public async Task ReadId90()
        {
            SemaphoreSlim ble90 = new SemaphoreSlim(1, 1);
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            await ble90.WaitAsync();
            try
            {
                await BlueToothFunctions.BLEWriteData(ReadWriteArrays.readArrayBuffer, ID90, true, 0, 0, false);
            }
            finally
            {
                ble90.Release(1);
            }
        }

        /// <summary>
        /// In this class ID91 is requested only during PageStartupDefaultValues.
        /// </summary>
        public async Task ReadId91()
        {
            SemaphoreSlim ble91 = new SemaphoreSlim(1, 1);
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            await ble91.WaitAsync();
            try
            {
                await BlueToothFunctions.BLEWriteData(ReadWriteArrays.readArrayBuffer, ID91, true, 0, 0, false);
            }
            finally
            {
                ble91.Release(1);
            }
        }

        /// <summary>
        /// ID131 follows each AC-limit write and is part of the water, power-page-2 and startup
        /// loads.
        /// </summary>
        public async Task ReadId131()
        {
            SemaphoreSlim ble131 = new SemaphoreSlim(1, 1);
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            await ble131.WaitAsync();
            try
            {
                await BlueToothFunctions.BLEWriteData(ReadWriteArrays.readArrayBuffer, ID131, true, 0, 0, false);
            }
            finally
            {
                ble131.Release(1);
            }
        }

        /// <summary>
        /// ID132 follows the entry light write and is part of the lighting and power-page-1 loads.
        /// </summary>
        public async Task ReadId132()
        {
            SemaphoreSlim ble132 = new SemaphoreSlim(1, 1);
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            await ble132.WaitAsync();
            try
            {
                await BlueToothFunctions.BLEWriteData(ReadWriteArrays.readArrayBuffer, ID132, true, 0, 0, false);
            }
            finally
            {
                ble132.Release(1);
            }
        }

        /// <summary>
        /// ID133 is read back after every heater electric, gas, Truma and Whale temperature write,
        /// and FindHeaterModel reads only this ID.
        /// </summary>
        public async Task ReadId133()
        {
            SemaphoreSlim ble133 = new SemaphoreSlim(1, 1);
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            await ble133.WaitAsync();
            try
            {
                await BlueToothFunctions.BLEWriteData(ReadWriteArrays.readArrayBuffer, ID133, true, 0, 0, false);
            }
            finally
            {
                ble133.Release(1);
            }

        }
        /// <summary>
        /// ID135 follows the water-level alert writes and every heating mode write.
        /// </summary>
        public async Task ReadId135()
        {
            SemaphoreSlim ble135 = new SemaphoreSlim(1, 1);
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            await ble135.WaitAsync();
            try
            {
                await BlueToothFunctions.BLEWriteData(ReadWriteArrays.readArrayBuffer, ID135, true, 0, 0, false);
            }
            finally
            {
                ble135.Release(1);
            }
        }

        public async Task ReadId136()
        {
            SemaphoreSlim ble136 = new SemaphoreSlim(1, 1);
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            await ble136.WaitAsync();
            try
            {
                await BlueToothFunctions.BLEWriteData(ReadWriteArrays.readArrayBuffer, ID136, true, 0, 0, false);
            }
            finally
            {
                ble136.Release(1);
            }
        }

        /// <summary>
        /// ID137 is part of both heating timer send methods and of the heating timers page load.
        /// </summary>
        public async Task ReadId137()
        {
            SemaphoreSlim ble137 = new SemaphoreSlim(1, 1);
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            await ble137.WaitAsync();
            try
            {
                await BlueToothFunctions.BLEWriteData(ReadWriteArrays.readArrayBuffer, ID137, true, 0, 0, false);
            }
            finally
            {
                ble137.Release(1);
            }
        }

        /// <summary>
        /// ID138 follows each boost timer write and the WaterTimers refresh.
        /// </summary>
        public async Task ReadId138()
        {
            SemaphoreSlim ble138 = new SemaphoreSlim(1, 1);
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            await ble138.WaitAsync();
            try
            {
                await BlueToothFunctions.BLEWriteData(ReadWriteArrays.readArrayBuffer, ID138, true, 0, 0, false);
            }
            finally
            {
                ble138.Release(1);
            }
        }

        /// <summary>
        /// ID140 follows every fridge write and is read by FridgePageData.
        /// </summary>
        public async Task ReadId140()
        {
            SemaphoreSlim ble140 = new SemaphoreSlim(1, 1);
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            await ble140.WaitAsync();
            try
            {
                await BlueToothFunctions.BLEWriteData(ReadWriteArrays.readArrayBuffer, ID140, true, 0, 0, false);
            }
            finally
            {
                ble140.Release(1);
            }
        }

        /// <summary>
        /// ID141 follows the override value, override 2 toggle, override boost writes and heating
        /// mode writes.
        /// </summary>
        public async Task ReadId141()
        {
            SemaphoreSlim ble141 = new SemaphoreSlim(1, 1);
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            await ble141.WaitAsync();
            try
            {
                await BlueToothFunctions.BLEWriteData(ReadWriteArrays.readArrayBuffer, ID141, true, 0, 0, false);
            }
            finally
            {
                ble141.Release(1);
            }
        }

        /// <summary>
        /// ID142 follows every aircon write and is read by AirconPageData.
        /// </summary>
        public async Task ReadId142()
        {
            SemaphoreSlim ble142 = new SemaphoreSlim(1, 1);
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            await ble142.WaitAsync();
            try
            {
                await BlueToothFunctions.BLEWriteData(ReadWriteArrays.readArrayBuffer, ID142, true, 0, 0, false);
            }
            finally
            {
                ble142.Release(1);
            }
        }

        /// <summary>
        /// ID184 is the only status the radio commands read back; unlike the other command groups,
        /// they never call ReadId107.
        /// </summary>
        public async Task ReadId184()
        {
            SemaphoreSlim ble184 = new SemaphoreSlim(1, 1);
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            await ble184.WaitAsync();
            try
            {
                await BlueToothFunctions.BLEWriteData(ReadWriteArrays.readArrayBuffer, ID184, true, 0, 0, false);
            }
            finally
            {
                ble184.Release(1);
            }
        }

        /// <summary>
        /// Same read shape as the others; AlkoPageData asks for ID216 through AlKoReadData instead
        /// of this method.
        /// </summary>
        public async Task ReadId216()
        {
            SemaphoreSlim ble216 = new SemaphoreSlim(1, 1);
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            await ble216.WaitAsync();
            try
            {
                await BlueToothFunctions.BLEWriteData(ReadWriteArrays.readArrayBuffer, ID216, true, 0, 0, false);
            }
            finally
            {
                ble216.Release(1);
            }
        }
        #endregion

        #region PageData

        /// <summary>
        /// Startup refresh that issues ten reads in a fixed order: 107, 91, 133, 135, 50, 51, 52,
        /// 131, 137 and 141. Each read is awaited before the next starts, so on a slow link the
        /// total time grows with the count. A read that throws ends the sequence, and the reads
        /// after it are not sent.
        /// </summary>
        public async Task PageStartupDefaultValues()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            await ReadId107();
            await ReadId91();
            await ReadId133();
            await ReadId135();
            await ReadId50();
            await ReadId51();
            await ReadId52();
            await ReadId131();
            await ReadId137();
            await ReadId141();
        }

        /// <summary>
        /// Main menu refresh: ReadId107, then 50, 52, 133 and 135, each awaited in turn.
        /// </summary>
        public async Task MainMenuPageData()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            await ReadId107();
            await ReadId50();
            await ReadId52();
            await ReadId133();
            await ReadId135();
        }

        /// <summary>
        /// Fridge page refresh: the shared ReadId107 status followed by the fridge frame ID140,
        /// matching what every fridge command reads back.
        /// </summary>
        public async Task FridgePageData()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            await ReadId107();
            await ReadId140();
        }

        /// <summary>
        /// Aircon page refresh: ReadId107 then ID142, the same pair each aircon command reads after
        /// writing.
        /// </summary>
        public async Task AirconPageData()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            await ReadId107();
            await ReadId142();
        }

        /// <summary>
        /// Water page refresh covering six IDs. It adds ID53, read after the waste dump toggle, and
        /// ID135, read after the water alert writes, to the 50, 51 and 131 frames.
        /// </summary>
        public async Task WaterPageData()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            await ReadId107();
            await ReadId131();
            await ReadId51();
            await ReadId53();
            await ReadId50();
            await ReadId135();
        }

        /// <summary>
        /// Heating page refresh. It first awaits ReadId107 and the whole HeatingTimersPageData
        /// sequence (106, 136, 137, 138), then reads 133 and 135. Reads 51, 52, 53 and 141 then run
        /// between StopPageTimer and StartPageTimer, and the timer restarts once these reads end,
        /// even if one of them throws.
        /// </summary>
        public async Task HeatingPageData()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var timer = (Application.Current as App).timerFunction;
            await ReadId107();
            // The timer frames are requested before the heating mode and temperature frames, so
            // the heating page gets timer data first.
            await HeatingTimersPageData();
            await ReadId133();
            await ReadId135();
            timer.StopPageTimer();
            try
            {
                await ReadId51();
                await ReadId52();
                await ReadId53();
                await ReadId141();
            }
            finally
            {
                timer.StartPageTimer();
            }
        }

        /// <summary>
        /// Requests ID106 and then the three heating timer frames 136, 137 and 138; HeatingPageData
        /// reuses this whole sequence.
        /// </summary>
        public async Task HeatingTimersPageData()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            await ReadId106();
            await ReadId136();
            await ReadId137();
            await ReadId138();
        }

        /// <summary>
        /// The radio page needs only ID184; no ReadId107 is sent for it.
        /// </summary>
        public async Task RadioPageData()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            await ReadId184();
        }

        /// <summary>
        /// Goes through AlKoReadData rather than BLEWriteData. It passes readArrayBuffer, ID216,
        /// true, 0 and 0, the same leading arguments as the ReadId reads but without their final
        /// flag.
        /// </summary>
        public async Task AlkoPageData()
        {
            await (Application.Current as App).bluetooth.AlKoReadData(ReadWriteArrays.readArrayBuffer, ID216, true, 0, 0);
        }
        /// <summary>
        /// Actions when view appears to update data on page
        /// </summary>
        /// <returns></returns>
        public async Task lightingPageData()
        {
            // lightingPageData, lightingPage1 and PowerPage1 all issue the same four reads in the
            // same order: 107, 50, 51 and 132.
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            await ReadId107();
            await ReadId50();
            await ReadId51();
            await ReadId132();
        }

        public async Task lightingPage1()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            await ReadId107();
            await ReadId50();
            await ReadId51();
            await ReadId132();
        }
        public async Task PowerPage1()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            await ReadId107();
            await ReadId50();
            await ReadId51();
            await ReadId132();
        }

        /// <summary>
        /// Differs from PowerPage1 by reading ID131 instead of IDs 50 and 51, so AC-limit data is
        /// refreshed here.
        /// </summary>
        public async Task PowerPage2()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            await ReadId107();
            await ReadId131();
            await ReadId132();
        }
        #endregion

        #region Main&Power

        /// <summary>
        /// Asks for ID133 only; the heater settings below read the same frame back after each
        /// write.
        /// </summary>
        public async Task FindHeaterModel()
        {
            await ReadId133();
        }

        #region OFF&On

        /// <summary>
        /// writeArray11 at index 4 carries one code per switch, for example 2 battery select, 4
        /// power, 6 awning, 7 tank fill, 8 entry light, 9 and 10 dimmer power, and 14 waste dump.
        /// This method sends 4 and does no status read afterwards, so bound values stay as they
        /// were until another read runs.
        /// </summary>
        public async Task TurnPowerOn()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var awningCommand = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(awningCommand.writeArray11, Buffer, false, 4, 4, false);
        }

        /// <summary>
        /// Sends awning code 6 at index 4, then reads 107 and 50 so the page reflects the new
        /// awning state.
        /// </summary>
        public async Task BleAwning()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var awningCommand = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(awningCommand.writeArray11, Buffer, false, 4, 6, false);
            await ReadId107();
            await ReadId50();
        }

        /// <summary>
        /// Sends the same awning bytes as BleAwning but skips both status reads.
        /// </summary>
        public async Task BleAwningDebugging()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var awningCommand = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(awningCommand.writeArray11, Buffer, false, 4, 6, false);
        }



        /// <summary>
        /// Sends debuggingArray with 48 in the second argument position, where most writes pass
        /// Buffer, and 48 as the value. No status read follows.
        /// </summary>
        public async Task SendFredDebugging()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var awningCommand = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(awningCommand.debuggingArray, 48, false, 4, 48, false);
        }

        #endregion

        #region Lights

        /// <summary>
        /// Entry light code 8 at index 4; ID132 is the frame read back for it, as on the lighting
        /// page.
        /// </summary>
        public async Task BleEntryLight()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var entryLight = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(entryLight.writeArray11, Buffer, false, 4, 8, false);
            await ReadId107();
            await ReadId132();
        }

        /// <summary>
        /// Dimmer 1 level goes at index 6 as a byte, read from lightbind when the method runs, so
        /// the binding must already hold the new level. Unless overflow checking is enabled for the
        /// project, an integer level above 255 keeps only its low eight bits; for example, 256
        /// would be sent as 0.
        /// </summary>
        public async Task BleDimmer1Level()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var dimmerlvl = (Application.Current as App).lightbind.Dimmer1Level;
            var dimmer1 = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(dimmer1.writeArray11, Buffer, false, 6, (byte)dimmerlvl, false);
            await ReadId107();
            await ReadId51();
        }

        /// <summary>
        /// Power toggle for dimmer 1 uses code 9 at index 4, separate from the level write at index
        /// 6; both read back 107 and 51.
        /// </summary>
        public async Task BleDimmer1LightPower()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var dimmer1 = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(dimmer1.writeArray11, Buffer, false, 4, 9, false);
            await ReadId107();
            await ReadId51();
        }

        /// <summary>
        /// Dimmer 2 level goes at index 7, one position after dimmer 1's level, with the same byte
        /// cast and the same 107 and 51 read-back.
        /// </summary>
        public async Task BleDimmer2Level()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var dimmerlvl = (Application.Current as App).lightbind.Dimmer2Level;
            var dimmer2 = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(dimmer2.writeArray11, Buffer, false, 7, (byte)dimmerlvl, false);
            await ReadId107();
            await ReadId51();
        }

        /// <summary>
        /// Dimmer 2 power uses code 10 at index 4, next to dimmer 1's code 9.
        /// </summary>
        public async Task BleDimmer2LightPower()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var dimmer2 = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(dimmer2.writeArray11, Buffer, false, 4, 10, false);
            await ReadId107();
            await ReadId51();
        }

        /// <summary>
        /// Sends value 5 at index 7 with no status read, so the lighting page shows the new level
        /// only after its next refresh.
        /// </summary>
        public async Task BleDimmer1Reset()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var dimmerlvl = (Application.Current as App).lightbind.Dimmer1Level;
            var dimmer1 = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(dimmer1.writeArray11, Buffer, false, 7, 5, false);
        }

        /// <summary>
        /// Sends value 5 at index 8 and, like BleDimmer1Reset, returns without reading status back.
        /// </summary>
        public async Task BleDimmer2Reset()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var dimmerlvl = (Application.Current as App).lightbind.Dimmer2Level;
            var dimmer2 = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(dimmer2.writeArray11, Buffer, false, 8, 5, false);
        }


        #endregion

        #region Water

        /// <summary>
        /// The pump code is the _pump constant brought in by the static PsuCommands import rather
        /// than a literal; it goes at index 4 and is followed by reads of 107 and 50.
        /// </summary>
        public async Task BlePumpwater()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var pumpwater = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(pumpwater.writeArray11, Buffer, false, 4, _pump, false);
            await ReadId107();
            await ReadId50();
        }

        /// <summary>
        /// A refresh only; nothing is written. It reads 106 then 138, the same pair each boost
        /// timer write reads back.
        /// </summary>
        public async Task WaterTimers()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var pumpwater = (Application.Current as App).writeToArray;
            await ReadId106();
            await ReadId138();
        }

        /// <summary>
        /// Water level alerts go at index 6 of writeArray175, the array the heating mode writes use
        /// at index 10. Both alert methods read back 107 and 135.
        /// </summary>
        public async Task WaterLevelsAlertsOff()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var cmd = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(cmd.writeArray175, Buffer, false, 6, _waterLevelsAlarmOff, false);
            await ReadId107();
            await ReadId135();
        }

        public async Task WaterLevelsAlertsOn()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var cmd = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(cmd.writeArray175, Buffer, false, 6, _waterLevelsAlarmOn, false);
            await ReadId107();
            await ReadId135();
        }


        /// <summary>
        /// Code 7 at index 4; both 50 and 51 are read back because more than one status frame is
        /// affected.
        /// </summary>
        public async Task WaterTankFillAndHeatersToggle()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var cmd = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(cmd.writeArray11, Buffer, false, 4, 7, false);
            await ReadId107();
            await ReadId50();
            await ReadId51();
        }

        /// <summary>
        /// Waste dump code 14 at index 4, with ID53 read back.
        /// </summary>
        public async Task WaterWasteDumpToggleTest()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var cmd = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(cmd.writeArray11, Buffer, false, 4, 14, false);
            await ReadId107();
            await ReadId53();
        }

        #endregion

        #region Power

        /// <summary>
        /// Writes the same bytes as TurnPowerOn (index 4, value 4) and likewise reads nothing back.
        /// </summary>
        public async Task PowerButtonPower()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var lodCommand = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(lodCommand.writeArray11, Buffer, false, 4, 4, false);
        }

        /// <summary>
        /// The AC limit is taken from powerBind.AcLimit and cast to byte, so it must fit in 0–255
        /// to arrive unchanged. It goes at index 8, followed by reads of 107 and 131.
        /// </summary>
        public async Task PowerACLimit()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var acLimit = (Application.Current as App).powerBind.AcLimit;
            var cmd = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(cmd.writeArray11, Buffer, false, 8, (byte)acLimit, false);
            await ReadId107();
            await ReadId131();
        }

        /// <summary>
        /// Battery select is code 2 at index 4; 50 and 51 are read back.
        /// </summary>
        public async Task PowerBatterySelect()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var batterySelect = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(batterySelect.writeArray11, Buffer, false, 4, 2, false);
            await ReadId107();
            await ReadId50();
            await ReadId51();
        }

        /// <summary>
        /// Writes literal 4 at index 8, the same index PowerACLimit fills with the chosen limit.
        /// </summary>
        public async Task PowerACLimitPowerOff()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var acLimitPowerOff = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(acLimitPowerOff.writeArray11, Buffer, false, 8, 4, false);
            await ReadId107();
            await ReadId131();
        }

        /// <summary>
        /// Fills index 8 from powerBind.AcLimitTemp rather than AcLimit, so the value sent comes
        /// from whatever the caller stored in AcLimitTemp beforehand.
        /// </summary>
        public async Task PowerACLimitPowerOn()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var acLimitPowerOn = (Application.Current as App).writeToArray;
            var acLimitPowerOnnumber = (Application.Current as App).powerBind.AcLimitTemp;
            await BlueToothFunctions.BLEWriteData(acLimitPowerOn.writeArray11, Buffer, false, 8, (byte)acLimitPowerOnnumber, false);
            await ReadId107();
            await ReadId131();
        }

        #endregion

        #endregion

        #region Heating

        #region Mode

        /// <summary>
        /// Each heating mode writes a PsuCommands constant at index 10 of writeArray175. Manual
        /// mode then reads seven frames: 107, 135, 51, 133, 52, 53 and 141.
        /// </summary>
        public async Task HeatingModeManual()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var heatingModeManual = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(heatingModeManual.writeArray175, Buffer, false, 10, _heatingModeManual, false);
            await ReadId107();
            await ReadId135();
            await ReadId51();
            await ReadId133();
            await ReadId52();
            await ReadId53();
            await ReadId141();
        }

        /// <summary>
        /// Reads the same seven frames as manual mode, but requests 52 before 51.
        /// </summary>
        public async Task HeatingModeTimer()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var heatingModeTimer = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(heatingModeTimer.writeArray175, Buffer, false, 10, _heatingModeTimer, false);
            await ReadId107();
            await ReadId135();
            await ReadId52();
            await ReadId51();
            await ReadId133();
            await ReadId53();
            await ReadId141();
        }

        /// <summary>
        /// App mode reads only 107, 135, 133 and 141, leaving out the 51, 52 and 53 frames the
        /// other two modes refresh.
        /// </summary>
        public async Task HeatingModeApp()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var heatingModeAppTry = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(heatingModeAppTry.writeArray175, Buffer, false, 10, _heatingModeApp, false);
            await ReadId107();
            await ReadId135();
            await ReadId133();
            await ReadId141();
        }

        #endregion

        #region TempType

        /// <summary>
        /// The electric heater settings and the Truma settings below all write a PsuCommands
        /// constant at index 4 of writeArray173, and each reads back 107 and 133. Choosing one
        /// therefore overwrites whichever of them was sent at that index before.
        /// </summary>
        public async Task HeatingElectricModeOff()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var heaterelectricSettingOff = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(heaterelectricSettingOff.writeArray173, Buffer, false, 4, _heaterelectricSettingOff, false);
            await ReadId107();
            await ReadId133();
        }

        public async Task HeatingElectricMode1KW()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var heaterelectricSetting1KW = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(heaterelectricSetting1KW.writeArray173, Buffer, false, 4, _heaterelectricSetting1KW, false);
            await ReadId107();
            await ReadId133();
        }
        public async Task HeatingElectricMode2KW()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var heaterelectricSetting2KW = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(heaterelectricSetting2KW.writeArray173, Buffer, false, 4, _heaterelectricSetting2KW, false);
            await ReadId107();
            await ReadId133();
        }

        public async Task HeatingElectricMode3KW()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var heaterelectricSetting3KW = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(heaterelectricSetting3KW.writeArray173, Buffer, false, 4, _heaterelectricSetting3KW, false);
            await ReadId107();
            await ReadId133();
        }

        /// <summary>
        /// The Alde gas on and off settings use index 5 of writeArray173 instead of 4, so they do
        /// not replace the electric setting at index 4.
        /// </summary>
        public async Task HeatingGasOffAlde()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var heaterezGasSettingOffAlde = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(heaterezGasSettingOffAlde.writeArray173, Buffer, false, 5, _heatereGasSettingOffAlde, false);
            await ReadId107();
            await ReadId133();
        }

        public async Task HeatingGasOnAlde()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var heaterezGasSettingOnAlde = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(heaterezGasSettingOnAlde.writeArray173, Buffer, false, 5, _heatereGasSettingOnAlde, false);
            await ReadId107();
            await ReadId133();
        }

        /// <summary>
        /// The Truma gas and mix and EL variants also share index 4 of writeArray173 with the
        /// electric settings.
        /// </summary>
        public async Task HeatingElectricTrumaGas()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var electricOnTruma = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(electricOnTruma.writeArray173, Buffer, false, 4, _heaterelectricTrumaGasOn, false);
            await ReadId107();
            await ReadId133();
        }

        public async Task HeaterelectricTrumaMix1()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var electricOnTruma = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(electricOnTruma.writeArray173, Buffer, false, 4, _heaterelectricTrumaMix1, false);
            await ReadId107();
            await ReadId133();
        }

        public async Task HeaterelectricTrumaMix2()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var electricOnTruma = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(electricOnTruma.writeArray173, Buffer, false, 4, _heaterelectricTrumaMix2, false);
            await ReadId107();
            await ReadId133();
        }

        public async Task HeaterelectricTrumaEL1()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var electricOnTruma = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(electricOnTruma.writeArray173, Buffer, false, 4, _heaterelectricTrumaEL1, false);
            await ReadId107();
            await ReadId133();
        }

        public async Task HeaterelectricTrumaEL2()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var electricOnTruma = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(electricOnTruma.writeArray173, Buffer, false, 4, _heaterelectricTrumaEL2, false);
            await ReadId107();
            await ReadId133();
        }
        #endregion


        #region Temp

        /// <summary>
        /// Sends a caller-supplied byte at index 4 of writeArray173, the same index the electric
        /// and Truma settings use, and reads back 107 and 133.
        /// </summary>
        public async Task HeatingWaterWhale(byte waterValue)
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var heaterBind = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(heaterBind.writeArray173, Buffer, false, 4, waterValue, false);
            await ReadId107();
            await ReadId133();
        }

        /// <summary>
        /// Sends the caller's byte at index 5, the index the Alde gas settings also use.
        /// </summary>
        public async Task HeatingAirWhale(byte airValue)
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var heaterBind = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(heaterBind.writeArray173, Buffer, false, 5, airValue, false);
            await ReadId107();
            await ReadId133();
        }

        #endregion

        #region OverrideButtons

        /// <summary>
        /// Passes ID110 where most writes pass Buffer, and puts heaterBind.BoostHeat at index 9 as
        /// a byte. The status frames 52 and 141 are read back after it.
        /// </summary>
        public async Task HeatingOverrideButtonsValue()
        {
            var heatingSettingBind = (Application.Current as App).heaterBind;
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var heaterBind = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(heaterBind.writeArray11, ID110, false, 9, (byte)heatingSettingBind.BoostHeat, false);
            await ReadId107();
            await ReadId52();
            await ReadId141();
        }

        /// <summary>
        /// Override 1 toggle is code 108 at index 4, with only 107 and 51 read back.
        /// </summary>
        public async Task HeatingOverride1TogglePower()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var heaterOverrideButtonOn1 = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(heaterOverrideButtonOn1.writeArray11, Buffer, false, 4, 108, false);
            await ReadId107();
            await ReadId51();
        }

        /// <summary>
        /// Override 2 toggle is code 109 and reads back four frames after 107 (51, 52, 53 and 141),
        /// more than override 1 does.
        /// </summary>
        public async Task HeatingOverride2TogglePower()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var heaterOverrideButtonOn2 = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(heaterOverrideButtonOn2.writeArray11, Buffer, false, 4, 109, false);
            await ReadId107();
            await ReadId51();
            await ReadId52();
            await ReadId53();
            await ReadId141();
        }

        #endregion

        #region Boost

        /// <summary>
        /// The Alde, Truma and Override boost methods all write to ID110 at index 10 with 0, 1 or
        /// 2, for example Truma Eco sends 1, the same bytes as Alde Normal. They differ only in
        /// their read-back: 52 for the Alde and Truma ones, 141 for the Override ones.
        /// </summary>
        public async Task HeatingBoostWaterAldeOff()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var heaterOverrideBoost = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(heaterOverrideBoost.writeArray11, ID110, false, 10, 0, false);
            await ReadId107();
            await ReadId52();
        }

        public async Task HeatingBoostWaterAldeBoost()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var heaterOverrideBoost = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(heaterOverrideBoost.writeArray11, ID110, false, 10, 2, false);
            await ReadId107();
            await ReadId52();
        }

        public async Task HeatingBoostWaterAldeNormal()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var heaterOverrideBoost = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(heaterOverrideBoost.writeArray11, ID110, false, 10, 1, false);
            await ReadId107();
            await ReadId52();
        }

        public async Task HeatingBoostWaterTrumaOff()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var heaterOverrideBoost = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(heaterOverrideBoost.writeArray11, ID110, false, 10, 0, false);
            await ReadId107();
            await ReadId52();
        }

        public async Task HeatingBoostWaterTrumaHot()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var heaterOverrideBoost = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(heaterOverrideBoost.writeArray11, ID110, false, 10, 2, false);
            await ReadId107();
            await ReadId52();
        }

        public async Task HeatingBoostWaterTrumaEco()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var heaterOverrideBoost = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(heaterOverrideBoost.writeArray11, ID110, false, 10, 1, false);
            await ReadId107();
            await ReadId52();
        }

        /// <summary>
        /// Same bytes as the Alde and Truma off writes; ID141 is refreshed instead of 52.
        /// </summary>
        public async Task HeatingBoostWaterOverrideOff()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var heaterOverrideBoost = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(heaterOverrideBoost.writeArray11, ID110, false, 10, 0, false);
            await ReadId107();
            await ReadId141();
        }

        public async Task HeatingBoostWaterOverrideNormal()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var heaterOverrideBoost = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(heaterOverrideBoost.writeArray11, ID110, false, 10, 1, false);
            await ReadId107();
            await ReadId141();
        }

        public async Task HeatingBoostWaterOverrideBoost()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var heaterOverrideBoost = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(heaterOverrideBoost.writeArray11, ID110, false, 10, 2, false);
            await ReadId107();
            await ReadId141();
        }
        #endregion

        #region Timers

        /// <summary>
        /// Boost timers write to ID110 in writeArray178 at index timer number plus 4, with 0 for
        /// off, 1 for normal and 2 for boost. For example, HeatingBoostTimerWaterNormal3 sends 1 at
        /// index 7. Each one reads back 106 and then 138.
        /// </summary>
        public async Task HeatingBoostTimerWaterOff1()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var boostTimer = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(boostTimer.writeArray178, ID110, false, 5, 0, false);
            await ReadId106();
            await ReadId138();
        }

        public async Task HeatingBoostTimerWaterNormal1()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var boostTimer = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(boostTimer.writeArray178, ID110, false, 5, 1, false);
            await ReadId106();
            await ReadId138();
        }

        public async Task HeatingBoostTimerWaterBoost1()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var boostTimer = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(boostTimer.writeArray178, ID110, false, 5, 2, false);
            await ReadId106();
            await ReadId138();
        }

        /// <summary>
        /// Timer 2 uses index 6.
        /// </summary>
        public async Task HeatingBoostTimerWaterOff2()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var boostTimer = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(boostTimer.writeArray178, ID110, false, 6, 0, false);
            await ReadId106();
            await ReadId138();
        }

        public async Task HeatingBoostTimerWaterNormal2()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var boostTimer = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(boostTimer.writeArray178, ID110, false, 6, 1, false);
            await ReadId106();
            await ReadId138();
        }

        public async Task HeatingBoostTimerWaterBoost2()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var boostTimer = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(boostTimer.writeArray178, ID110, false, 6, 2, false);
            await ReadId106();
            await ReadId138();
        }

        /// <summary>
        /// Timer 3 uses index 7.
        /// </summary>
        public async Task HeatingBoostTimerWaterOff3()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var boostTimer = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(boostTimer.writeArray178, ID110, false, 7, 0, false);
            await ReadId106();
            await ReadId138();
        }

        public async Task HeatingBoostTimerWaterNormal3()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var boostTimer = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(boostTimer.writeArray178, ID110, false, 7, 1, false);
            await ReadId106();
            await ReadId138();
        }

        public async Task HeatingBoostTimerWaterBoost3()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var boostTimer = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(boostTimer.writeArray178, ID110, false, 7, 2, false);
            await ReadId106();
            await ReadId138();
        }

        /// <summary>
        /// Timer 4 uses index 8.
        /// </summary>
        public async Task HeatingBoostTimerWaterOff4()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var boostTimer = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(boostTimer.writeArray178, ID110, false, 8, 0, false);
            await ReadId106();
            await ReadId138();
        }

        public async Task HeatingBoostTimerWaterNormal4()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var boostTimer = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(boostTimer.writeArray178, ID110, false, 8, 1, false);
            await ReadId106();
            await ReadId138();
        }

        public async Task HeatingBoostTimerWaterBoost4()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var boostTimer = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(boostTimer.writeArray178, ID110, false, 8, 2, false);
            await ReadId106();
            await ReadId138();
        }

        /// <summary>
        /// Sends writeArray176 with index 4 and value 0, then reads 106, 136 and 137; the whole
        /// array is passed, so any timer fields it holds go out with this call.
        /// </summary>
        public async Task HeatingPageTimersSendData()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var timerSend = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(timerSend.writeArray176, Buffer, false, 4, 0, false);
            await ReadId106();
            await ReadId136();
            await ReadId137();
        }

        /// <summary>
        /// Same call shape with writeArray177, reading back 106 and 137 but not 136.
        /// </summary>
        public async Task HeatingPageTimersTemperatureSendData()
        {
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var timerSend = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(timerSend.writeArray177, Buffer, false, 4, 0, false);
            await ReadId106();
            await ReadId137();
        }

        #endregion
        #endregion

        #region Fridge

        #region SetTemperature

        /// <summary>
        /// The fridge setting comes from fridgeBind.FridgeSetting at call time and goes at index 5
        /// of writeArray180 as a byte. Every fridge method reads back 107 and 140.
        /// </summary>
        public async Task FridgeSettingsButtonValue()
        {
            var fridgeSettingBind = (Application.Current as App).fridgeBind;
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var fridgeSettings = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(fridgeSettings.writeArray180, Buffer, false, 5, (byte)fridgeSettingBind.FridgeSetting, false);
            await ReadId107();
            await ReadId140();
        }
        #endregion
        #region Dometic

        /// <summary>
        /// The Dometic mode buttons each send one PsuCommands constant at index 4 of writeArray180,
        /// so a later mode press replaces the earlier one at that index.
        /// </summary>
        public async Task FridgeDometicOffButton()
        {
            var fridgeSettingBind = (Application.Current as App).fridgeBind;
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var fridgeSettings = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(fridgeSettings.writeArray180, Buffer, false, 4, _fridgeDometicOFF, false);
            await ReadId107();
            await ReadId140();
        }

        public async Task FridgeDometicAutoButton()
        {
            var fridgeSettingBind = (Application.Current as App).fridgeBind;
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var fridgeSettings = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(fridgeSettings.writeArray180, Buffer, false, 4, _fridgeDometicAuto, false);
            await ReadId107();
            await ReadId140();
        }

        public async Task FridgeDometicGasutton()
        {
            var fridgeSettingBind = (Application.Current as App).fridgeBind;
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var fridgeSettings = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(fridgeSettings.writeArray180, Buffer, false, 4, _fridgeDometicGas, false);
            await ReadId107();
            await ReadId140();
        }

        public async Task FridgeDometic12VButton()
        {
            var fridgeSettingBind = (Application.Current as App).fridgeBind;
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var fridgeSettings = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(fridgeSettings.writeArray180, Buffer, false, 4, _fridgeDometic12V, false);
            await ReadId107();
            await ReadId140();
        }

        public async Task FridgeDometic230VButton()
        {
            var fridgeSettingBind = (Application.Current as App).fridgeBind;
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var fridgeSettings = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(fridgeSettings.writeArray180, Buffer, false, 4, _fridgeDometic230V, false);
            await ReadId107();
            await ReadId140();
        }

        #endregion

        #region FrameHeater

        /// <summary>
        /// The frame heater uses index 6 of writeArray180, separate from the mode at index 4 and
        /// the setting at index 5.
        /// </summary>
        public async Task FridgeFrameHeaterButtonOn()
        {
            var fridgeSettingBind = (Application.Current as App).fridgeBind;
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var fridgeSettings = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(fridgeSettings.writeArray180, Buffer, false, 6, _fridgeFrameHeaterOn, false);
            await ReadId107();
            await ReadId140();

        }

        public async Task FridgeFrameHeaterButtonOff()
        {
            var fridgeSettingBind = (Application.Current as App).fridgeBind;
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var fridgeSettings = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(fridgeSettings.writeArray180, Buffer, false, 6, _fridgeFrameHeaterOff, false);
            await ReadId107();
            await ReadId140();
        }
        #endregion

        #endregion

        #region Radio

        /// <summary>
        /// Volume comes from radioBind.Volume at index 6 of writeArray144. After the ID184 read,
        /// LastCommand is cleared here too, even though volume does not send it.
        /// </summary>
        public async Task RadioVolume()
        {
            var radioBind = (Application.Current as App).radioBind;
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var settings = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(settings.writeArray144, Buffer, false, 6, (byte)radioBind.Volume, false);
            await ReadId184();
            // Clearing after the read means a later seek or mute call sends 0 unless the caller
            // sets LastCommand again first.
            radioBind.LastCommand = 0;
        }

        /// <summary>
        /// RadioSeek, RadioDABEnsembleSeek and RadioMute have identical bodies, each sending
        /// radioBind.LastCommand at index 8. Which action happens depends only on the LastCommand
        /// value the caller set beforehand.
        /// </summary>
        public async Task RadioSeek()
        {
            var radioBind = (Application.Current as App).radioBind;
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var settings = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(settings.writeArray144, Buffer, false, 8, (byte)radioBind.LastCommand, false);
            await ReadId184();
            radioBind.LastCommand = 0;
        }

        public async Task RadioDABEnsembleSeek()
        {
            var radioBind = (Application.Current as App).radioBind;
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var settings = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(settings.writeArray144, Buffer, false, 8, (byte)radioBind.LastCommand, false);
            await ReadId184();
            radioBind.LastCommand = 0;
        }

        public async Task RadioMute()
        {
            var radioBind = (Application.Current as App).radioBind;
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var settings = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(settings.writeArray144, Buffer, false, 8, (byte)radioBind.LastCommand, false);
            await ReadId184();
            radioBind.LastCommand = 0;
        }

        /// <summary>
        /// Radio mode goes at index 5 from radioBind.RadioMode, then ID184 is read and LastCommand
        /// is cleared.
        /// </summary>
        public async Task RadioMode()
        {
            var radioBind = (Application.Current as App).radioBind;
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var settings = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(settings.writeArray144, Buffer, false, 5, (byte)radioBind.RadioMode, false);
            await ReadId184();
            radioBind.LastCommand = 0;
        }

        /// <summary>
        /// Preset goes at index 7 from radioBind.RadioPreset, with the same ID184 read and
        /// LastCommand reset.
        /// </summary>
        public async Task RadioPreset()
        {
            var radioBind = (Application.Current as App).radioBind;
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var settings = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(settings.writeArray144, Buffer, false, 7, (byte)radioBind.RadioPreset, false);
            await ReadId184();
            radioBind.LastCommand = 0;
        }
        #endregion

        #region Aircon

        /// <summary>
        /// Aircon values come in as parameters and go into writeArray182: mode at index 4, lighting
        /// 5, fan speed 7 and temperature 8, here index 8. Each method then reads back 107 and 142.
        /// </summary>
        public async Task AirconTemperature(byte temperatureValue)
        {
            var acBind = (Application.Current as App).airConditioningBind;
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var value = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(value.writeArray182, Buffer, false, 8, temperatureValue, false);
            await ReadId107();
            await ReadId142();
        }

        /// <summary>
        /// Fan speed goes at index 7.
        /// </summary>
        public async Task AirconFanSpeed(byte fanpeedValue)
        {
            var acBind = (Application.Current as App).airConditioningBind;
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var value = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(value.writeArray182, Buffer, false, 7, fanpeedValue, false);
            await ReadId107();
            await ReadId142();
        }

        /// <summary>
        /// Mode goes at index 4.
        /// </summary>
        public async Task AirconMode(byte modeValue)
        {
            var acBind = (Application.Current as App).airConditioningBind;
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var value = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(value.writeArray182, Buffer, false, 4, modeValue, false);
            await ReadId107();
            await ReadId142();
        }

        /// <summary>
        /// Lighting goes at index 5.
        /// </summary>
        public async Task AirconLighting(byte lightingValue)
        {
            var acBind = (Application.Current as App).airConditioningBind;
            var BlueToothFunctions = (Application.Current as App).bluetooth;
            var value = (Application.Current as App).writeToArray;
            await BlueToothFunctions.BLEWriteData(value.writeArray182, Buffer, false, 5, lightingValue, false);
            await ReadId107();
            await ReadId142();
        }

        #endregion
        #endregion
    }
}

/*
 * Finds the control unit, connects to it over BLE and runs request/reply exchanges on its notify
 * and write characteristics, copying replies into a DataDictionary. ScanAndConnect chooses a
 * device in one of three ways: the paired-device list on Android, a stored id file on iOS, or a
 * name scan. AssignServices then fetches the read and write characteristics and sets the app's
 * connection flags. BLEWriteData and AlKoReadData turn on notifications through StartUpdate, patch
 * and write a frame, and poll CheckIfNull until _ValueUpdated has stored a reply.
 * AddToDataDictionary then files that reply. The shared reply buffers, updateCharacteristic,
 * disableBLECommands and memFailCounter link these steps, and SemaphoreSlim fields serialize each
 * kind of exchange and the notification handler.
 */
using System;
using System.Diagnostics;
using Plugin.BLE;
using Plugin.BLE.Abstractions;
using System.Linq;
using System.Threading.Tasks;
using LanleRex.BindingEngine;
using System.Threading; 
using Plugin.BLE.Abstractions.Exceptions;
using System.IO;
using LanleRex.Data;
using LanleRex.Functions;
using Xamarin.Forms;
using Plugin.BLE.Abstractions.Contracts;
using Plugin.BLE.Abstractions.EventArgs;
using LanleRex.New_UI_Pages;
using System.Collections.Concurrent;

namespace LanleRex.Bluetooth_Stuff
{
    public class Bluetooth_functions
    {

        /// <summary>
        /// Held for the whole of one BLEWriteData exchange. Releasing a SemaphoreSlim(1,1) that is
        /// already free throws, so every other release point is guarded by a CurrentCount check or
        /// a catch.
        /// </summary>
        private SemaphoreSlim semaphoreSlim = new SemaphoreSlim(1, 1);
        private SemaphoreSlim semaphoreSlimBluetooth = new SemaphoreSlim(1, 1);
        private SemaphoreSlim semaphoreSlimBluetoothFunction = new SemaphoreSlim(1, 1);
        private SemaphoreSlim semaphoreSlimScanConnect = new SemaphoreSlim(1, 1);
        private SemaphoreSlim semaphoreSlimCheckNull = new SemaphoreSlim(1, 1);
        private SemaphoreSlim semaphoreSlimDictionary = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Makes _ValueUpdated handle one notification at a time, so two replies cannot interleave
        /// their buffer updates.
        /// </summary>
        private SemaphoreSlim semaphoreSlimValueUpdated = new SemaphoreSlim(1, 1);
        private SemaphoreSlim semaphoreSlimBleCommand = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Lets only one AlKoReadData run at a time.
        /// </summary>
        private SemaphoreSlim semaphoreSlimAlKoRead = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Lets only one CheckIfNull poll run at a time.
        /// </summary>
        private SemaphoreSlim waitForValue = new SemaphoreSlim(1, 1);


        public BluetoothAdapter BluetoothAdapter = new BluetoothAdapter();
        private BlockingCollection<byte[]> dictionaryQueue = new BlockingCollection<byte[]>(1);
        /// <summary>
        /// Table that AddToDataDictionary writes replies into.
        /// </summary>
        private DataDictionary storeData = new DataDictionary();
        private Get_RSSI_Signal signalstrength = new Get_RSSI_Signal();
        public bool readData;
        byte ReadIDCopy;
        byte indexIDNumberToWriteCopy;
        /// <summary>
        /// Holds the last reply whose first byte is not 4; resultWrite below holds the last reply
        /// whose first byte is 4. Each is the same array reference that _ValueUpdated also put in
        /// CharacteristicUpdateBytesValue, and CheckIfNull compares them by reference.
        /// </summary>
        private byte[] temparray = new byte[20];
        private byte[] resultWrite = new byte[20];

        private const string RequiredDeviceName1 = "CHARGE2";

        string RequiredDeviceName = "SWIFT_BLE";

        private readonly Guid RequiredDeviceID = Guid.Parse("00000000-0000-0000-0000-f16e1fa6767f");
        private readonly Guid RequiredDeviceID2 = Guid.Parse("00000000-0000-0000-0000-fc6d5734f9bb");
        private readonly Guid RequiredDeviceID1 = Guid.Parse("00000000-0000-0000-0000-d5e11cd07f0a");
        /// <summary>
        /// AssignServices looks up the notify (Read) and write characteristics by these ids inside
        /// this service.
        /// </summary>
        private Guid _requiredServiceUuid = Guid.Parse("6e400001-b5a3-f393-e0a9-e50e24dcca9e");
        private Guid _requiredCharUuidWrite = Guid.Parse("6e400002-b5a3-f393-e0a9-e50e24dcca9e");
        private Guid _requiredCharUuidRead = Guid.Parse("6e400003-b5a3-f393-e0a9-e50e24dcca9e");
        private Guid[] Services = new Guid[] { };
        private AsyncManualResetEvent waitForValueUpdatedWrite = new AsyncManualResetEvent();
        private byte[] CharacteristicUpdateBytesValue = new byte[20];

        private TaskCompletionSource<bool> tokenSourceRead = new TaskCompletionSource<bool>();
        private TaskCompletionSource<bool> tokenSourceWrite = new TaskCompletionSource<bool>();
        CancellationTokenSource cancelTokenDeviceConnect = new CancellationTokenSource();
        
        /// <summary>
        /// True while notifications from the read characteristic are active. StartUpdate sets it
        /// and StopUpdate clears it, and the exchange methods only send a frame while it is set.
        /// </summary>
        bool updateCharacteristic = false;

        private string documentsPath =
                Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);

        private TaskCompletionSource<CharacteristicUpdatedEventArgs> _writeValueReceived;
        private TaskCompletionSource<CharacteristicUpdatedEventArgs> _readValueReceived;

        private Guid iosStoredDevice;
        /// <summary>
        /// Counts iOS connect attempts to the stored device that have not yet succeeded. From the
        /// third attempt onward the stored id file is deleted.
        /// </summary>
        private int BleConnectionTries = 0;

        private Stopwatch stopwatch = new Stopwatch();
        bool AlKoReadDataEnabled = false;
        /// <summary>
        /// Set for the duration of a BLEWriteData exchange. While it is set, QuickConnect skips its
        /// connect call and DisconnectBLE skips the actual disconnect.
        /// </summary>
        public bool disableBLECommands = false;
        /// <summary>
        /// Set from the moment BLEWriteData takes semaphoreSlim until disableBLECommands takes
        /// over. A DisconnectBLE from its own StartUpdate then leaves the slot to BLEWriteData's
        /// finally, so no second exchange enters while this one reconnects and sends.
        /// </summary>
        bool isWriteStarting = false;
        public bool alkoWriteFinish = false;
        int alKofails = 0;

        public double totalnow;
        public double ak;

        public double send;
        public double receive;
        public double total;

        private CancellationToken cancelTokenRead;
        private CancellationToken cancelTokenWrite;
        CancellationTokenSource isConnectToBluetoothCancelledGlobal = new CancellationTokenSource();
        CancellationTokenSource isBLEcancelledGlobal = new CancellationTokenSource();
        bool isBusyWrite = false;

        bool isScanModeEnabled = false;

        /// <summary>
        /// Retry counter for BLEWriteData. It is raised by a write that throws in
        /// SendCommandCommnad, or by a CheckIfNull timeout.
        /// </summary>
        int memFailCounter = 0;
        int tempCanID;



        /// <summary>
        /// Both reply buffers are nulled so CheckIfNull cannot match before the first notification
        /// arrives. The 3000 ms ScanTimeout bounds the iOS fallback scan.
        /// </summary>
        public Bluetooth_functions()
        {

            BluetoothAdapter.InitializeBluetoothModules();
            temparray = null;
            resultWrite = null;
            ThreadPool.SetMinThreads(1, 0);
            ThreadPool.SetMaxThreads(1, 0);
            Services = new Guid[3] { _requiredServiceUuid, _requiredCharUuidWrite, _requiredCharUuidRead };

            BluetoothAdapter.Adapter.ScanTimeout = 3000;

        }
        /// <summary>
        /// Clears the app's connected and loading flags on any Bluetooth state change, whatever the
        /// new state is.
        /// </summary>
        private void BleHasStateChanged()
        {
            BluetoothAdapter.Ble.StateChanged += (s, ev) =>
            {
                ((App)Application.Current).isConnectedtoBluetooth = false;
                ((App)Application.Current).miscBind.Loading = false;
            };
        }
        /// <summary>
        /// Returns true only when a device ends up connected and AssignServices finds its
        /// characteristics. It returns false when Bluetooth is off, a connect throws, or the shared
        /// device-connect token is cancelled. When deviceToConnect is already set, the search is
        /// skipped and only the connect and service steps run.
        /// </summary>
        public async Task<bool> ScanAndConnect()
        {
            bool state = BluetoothAdapter.Ble.IsOn;
            bool isConnectedResult = false;

            //Check to see if bluetooth is on
            if (state)
            {
                ((App)Application.Current).miscBind.Loading = true;

                //Check to see if known device already exits
                if (BluetoothAdapter.deviceToConnect == null)
                {
                    // Scan mode keeps the last device found during the scan whose name equals
                    // RequiredDeviceName exactly.
                    if(isScanModeEnabled)
                    {
                        BluetoothAdapter.Adapter.DeviceDiscovered += (s, a) =>
                        {
                            if (a.Device.Name != null)
                            {
                                if (a.Device.Name == RequiredDeviceName)
                                {
                                    BluetoothAdapter.discoveredDeviceList.Add(a.Device);
                                    BluetoothAdapter.deviceToConnect = a.Device;
                                }
                            }
                        };
                        await BluetoothAdapter.Adapter.StartScanningForDevicesAsync(cancelTokenDeviceConnect.Token);
                    }
                    else if (Device.RuntimePlatform.Equals("Android"))
                    {
                        // Android takes the first paired or system-connected device whose name
                        // contains RequiredDeviceName, so a name with extra text around it also
                        // matches.
                        var bondedDevices = BluetoothAdapter.Adapter.GetSystemConnectedOrPairedDevices();

                        foreach (var item in bondedDevices.DefaultIfEmpty())
                        {
                            if (bondedDevices.Count > 0)
                            {
                                if(item != null)
                                {
                                    if (item.Name == null || !item.Name.Contains(RequiredDeviceName))
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        string message = "Device found";
                                        DependencyService.Get<IMessage>().ShortToast(message);
                                        BluetoothAdapter.deviceToConnect = item;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Alert", "No Bonded Devices Found", "OK");
                                string message = "No bonded Devices found On this Device, Please bond to the Device first";
                                DependencyService.Get<IMessage>().ShortToast(message);
                            }

                        }
                    }
                    else if (Device.RuntimePlatform.Equals("iOS"))
                    {
                        // iOS reads the id that ScanEventHandler saved in bond.Id.txt. When there
                        // is no file, the id stays Guid.Empty.
                        iosStoredDevice = Guid.Empty;
                        string filePath = Path.Combine(documentsPath, "bond.Id.txt");
                        if (File.Exists(filePath))
                            iosStoredDevice = Guid.Parse(File.ReadAllText(filePath));
                        

                        // Trace: attempts one and two raise the counter from 0 to 1 and from 1 to
                        // 2. The third sees 2 and deletes the file after its id was already read.
                        // That attempt still uses the old id, but the next one starts from
                        // Guid.Empty unless a scan writes a new id.
                        if (BleConnectionTries >= 2)
                        {
                            File.Delete(filePath);
                        }

                        BleConnectionTries++;

                        CancellationTokenSource isConnectToBluetoothCancelled = new CancellationTokenSource();
                        try
                        {
                            BluetoothAdapter.deviceToConnect = await BluetoothAdapter.Adapter.ConnectToKnownDeviceAsync(iosStoredDevice, default(ConnectParameters), isConnectToBluetoothCancelled.Token);
                            isConnectToBluetoothCancelledGlobal = isConnectToBluetoothCancelled;
                            // A successful known-device connect resets the counter and
                            // AssignServices sets the result. If the device is then Connected, the
                            // connect block below is skipped.
                            BleConnectionTries = 0;
                            isConnectedResult = await AssignServices();

                        }
                        catch(Exception ex) //If no known device exits search for new device
                        {

                            // Removing the handler before adding it keeps a single
                            // ScanEventHandler subscription. The scan runs for ScanTimeout, and
                            // ScanEventHandler saves a matching device's id for the next attempt.
                            BluetoothAdapter.Adapter.DeviceDiscovered -= ScanEventHandler;
                            BluetoothAdapter.Adapter.DeviceDiscovered += ScanEventHandler;
                            await BluetoothAdapter.Adapter.StartScanningForDevicesAsync(cancelTokenDeviceConnect.Token);
                            await BluetoothAdapter.Adapter.StopScanningForDevicesAsync();
                        }
                    }
                }

                //Check to see if deviceToConnect is found under the search
                if (BluetoothAdapter.deviceToConnect != null)
                {
                    // Only these three states lead to a connect. An already Connected device skips
                    // it, leaving the result from the iOS path, or false.
                    if (BluetoothAdapter.deviceToConnect.State == DeviceState.Disconnected || BluetoothAdapter.deviceToConnect.State == DeviceState.Limited || BluetoothAdapter.deviceToConnect.State == DeviceState.Connecting)
                    {
                        CancellationTokenSource isConnectToBluetoothCancelled = new CancellationTokenSource();
                        try
                        {
                            var prm = new ConnectParameters();
                            await BluetoothAdapter.Adapter.ConnectToDeviceAsync(BluetoothAdapter.deviceToConnect, prm, isConnectToBluetoothCancelled.Token);
                            isConnectToBluetoothCancelledGlobal = isConnectToBluetoothCancelled;
                            await Task.Delay(TimeSpan.FromSeconds(1));
                        }
                        catch (DeviceConnectionException ex)
                        {
                            // A connect that throws clears the app flags and ends the call with
                            // false.
                            isConnectToBluetoothCancelled.Cancel();
                            ((App)Application.Current).isConnectedtoBluetooth = false;
                            ((App)Application.Current).miscBind.Loading = false;
                            return false; //connection failed!                            
                        }

                        

                        // A cancelled device-connect token undoes the new connection and reports
                        // failure.
                        if (cancelTokenDeviceConnect.Token.IsCancellationRequested)
                        {
                            isConnectToBluetoothCancelledGlobal = isConnectToBluetoothCancelled;
                            isConnectToBluetoothCancelled.Dispose();
                            ((App)Application.Current).miscBind.Loading = false;
                            ((App)Application.Current).isConnectedtoBluetooth = false;
                            await DisconnectBLE();
                            return false;
                        }
                        isConnectedResult = await AssignServices();
                    }
                }
                if (!isConnectedResult)
                {
                    ((App)Application.Current).miscBind.Loading = false;
                }
            }

            return await Task.FromResult(isConnectedResult);
        }
        /// <summary>
        /// Returns true once the characteristics are stored. TrySetResult keeps whichever value is
        /// set first, so an exception before a match, or no matching service, leaves the final
        /// TrySetResult(false) as the result.
        /// </summary>
        private async Task<bool> AssignServices()
        {
            var tsc = new TaskCompletionSource<bool>();
            if (Device.RuntimePlatform.Equals("Android"))
            {
                try
                {

                    var service = await BluetoothAdapter.deviceToConnect.GetServicesAsync();

                    // Android skips the first two services in the returned order and accepts only
                    // the one whose id equals the required service UUID.
                    foreach (IService item in service.Skip(2))
                    {
                        if (item.Id == _requiredServiceUuid)
                        {
                            var readCharacteristics = await item.GetCharacteristicAsync(_requiredCharUuidRead);
                            BluetoothAdapter._characteristicRead = readCharacteristics;
                            var writeCharacteristics = await item.GetCharacteristicAsync(_requiredCharUuidWrite);
                            BluetoothAdapter._characteristicWrite = writeCharacteristics;
                            ((App)Application.Current).isConnectedtoBluetooth = true;
                            ((App)Application.Current).miscBind.Loading = false;
                            TurnBluetoothMainmenuButtonOn();
                            tsc.TrySetResult(true);
                        }
                    }
                }
                catch
                {
                    tsc.TrySetResult(false);
                }
            }
            else if (Device.RuntimePlatform.Equals("iOS"))
            {
                try
                {
                    var service = await BluetoothAdapter.deviceToConnect.GetServicesAsync();

                    // iOS skips every service whose id is not the required service UUID and takes
                    // the characteristics from the matching one.
                    foreach (IService item in service)
                    {
                        if (item.Id != _requiredServiceUuid) continue;

                        var readCharacteristics = await item.GetCharacteristicAsync(_requiredCharUuidRead);
                        BluetoothAdapter._characteristicRead = readCharacteristics;
                        var writeCharacteristics = await item.GetCharacteristicAsync(_requiredCharUuidWrite);
                        BluetoothAdapter._characteristicWrite = writeCharacteristics;
                        ((App)Application.Current).isConnectedtoBluetooth = true;
                        ((App)Application.Current).miscBind.Loading = false;
                        TurnBluetoothMainmenuButtonOn();
                        tsc.TrySetResult(true);

                    }
                }
                catch
                {
                    tsc.TrySetResult(false);
                }
            }

            tsc.TrySetResult(false);
            return await tsc.Task;
        }
        
        /// <summary>
        /// Reconnects to the device already chosen, without any search, and swallows errors. The
        /// connect is skipped while disableBLECommands is set. isConnectedtoBluetooth is cleared
        /// first, so it ends true only if AssignServices succeeds.
        /// </summary>
        public async Task QuickConnect()
        {
            if (BluetoothAdapter.deviceToConnect != null)
            {
                try
                {
                    if (!disableBLECommands)
                    {
                        await BluetoothAdapter.Adapter.ConnectToDeviceAsync(BluetoothAdapter.deviceToConnect);
                    }
                    TurnBluetoothMainmenuButtonOn();
                    ((App)Application.Current).isConnectedtoBluetooth = false;
                    await AssignServices();
                }
                catch (Exception e)
                {
                }
            }
        }

        /// <summary>
        /// Shows the connected look on the main menu's Bluetooth button;
        /// TurnBluetoothMainmenuButtonOff restores the disconnected look.
        /// </summary>
        private void TurnBluetoothMainmenuButtonOn()
        {
            var data = ((App)Application.Current).mainMenuBind;
            data.BluetoothCurrentStatusFrameColour =data.bleStatusBorderColourOn;
            data.BleStateText = "Click To Disconnect";
        }
        private void TurnBluetoothMainmenuButtonOff()
        {
            var data = ((App)Application.Current).mainMenuBind;
            data.BluetoothCurrentStatusFrameColour = data.bleStatusBorderColourOff;
            data.BleStateText = "Click To Connect";
        }
        /// <summary>
        /// Adds every discovered device to discoveredDeviceList. The first device with the exact
        /// required name becomes deviceToConnect and its id is written to bond.Id.txt for
        /// ScanAndConnect's next iOS attempt. The handler then removes itself, so later matches are
        /// ignored.
        /// </summary>
        public void ScanEventHandler(object sender, DeviceEventArgs a)
        {
            string filePath = Path.Combine(documentsPath, "bond.Id.txt");
            BluetoothAdapter.discoveredDeviceList.Add(a.Device);
            if (a.Device.Name != null)
            {
                if (a.Device.Name == RequiredDeviceName)
                {
                    BluetoothAdapter.deviceToConnect = a.Device;
                    

                    //Write Device AND Store ID
                    iosStoredDevice = a.Device.Id;
                    File.WriteAllText(filePath, a.Device.Id.ToString());
                    

                    BluetoothAdapter.Adapter.DeviceDiscovered -= ScanEventHandler; //Unsub to event for saftey

                }
            }
        }



        /// <summary>
        /// Sorts each notification by its first byte: 4 goes to resultWrite for
        /// AddToDataDictionary, anything else to temparray. CheckIfNull then sees the reply because
        /// that buffer and CharacteristicUpdateBytesValue hold the same array. An empty value
        /// throws IndexOutOfRangeException before either buffer is set, and the finally still
        /// releases the semaphore.
        /// </summary>
        public async void _ValueUpdated(object sender, CharacteristicUpdatedEventArgs args)
        {
            await semaphoreSlimValueUpdated.WaitAsync();
            CharacteristicUpdateBytesValue = args.Characteristic.Value;

            try
            {
                if(CharacteristicUpdateBytesValue[0] == 4)
                {
                    resultWrite = CharacteristicUpdateBytesValue;
                    tokenSourceRead.TrySetResult(true);
                }
                else if (CharacteristicUpdateBytesValue[0] != 4)
                {
                    temparray = CharacteristicUpdateBytesValue;
                    tokenSourceWrite.TrySetResult(true);
                }



            }
            finally
            {
                semaphoreSlimValueUpdated.Release();
            }
            
        }

        /// <summary>
        /// Runs one command exchange. It checks the link and takes semaphoreSlim, makes sure
        /// notifications are on, patches the frame, and writes it with retries until CheckIfNull
        /// sees a reply. It then stops notifications and returns AddToDataDictionary's result. If
        /// notifications could not be turned on, nothing is sent.
        /// </summary>
        public async Task<bool> BLEWriteData(byte[] dataArrayToWrite, byte canID, bool isRead, byte indexPositionToWriteTo = 0x00, byte indexValue = 0x00, bool sendAllData = false)
        {
            var isTimeout = ((App)Application.Current).timerFunction;
            AlKoReadDataEnabled = false;

            if (!BluetoothAdapter.Ble.IsOn)
            {
                return false;
            }
            else
            {
                // With no device, or any state other than Connected, the call fails fast and
                // clears the connection flags.
                if(BluetoothAdapter.deviceToConnect == null || BluetoothAdapter.deviceToConnect.State == DeviceState.Disconnected || BluetoothAdapter.deviceToConnect.State == DeviceState.Limited || BluetoothAdapter.deviceToConnect.State == DeviceState.Connecting)
                {
                    ((App)Application.Current).miscBind.Loading = false;
                    ((App)Application.Current).isConnectedtoBluetooth = false;
                    LaunchPage.bluetoothState = false;
                    return false;
                }


                CancellationTokenSource isBLECancelled = new CancellationTokenSource();

                    // If the last connect's token source was cancelled, it becomes the token for
                    // the semaphore wait below. WaitAsync then ends at once with an
                    // OperationCanceledException instead of sending.
                    if (isConnectToBluetoothCancelledGlobal.IsCancellationRequested && isConnectToBluetoothCancelledGlobal != null)
                    {
                        isBLECancelled = isConnectToBluetoothCancelledGlobal;

                        ((App)Application.Current).isConnectedtoBluetooth = false;
                        ((App)Application.Current).miscBind.Loading = false;
                    }

                var temp = ((App)Application.Current).updateArray;
            isBusyWrite = false;

            if (isBusyWrite == true)
            {
                    tokenSourceWrite.TrySetResult(false);
                }



            isBusyWrite = true;

                Console.WriteLine("{0} write tasks can enter the semaphore.", semaphoreSlim.CurrentCount);
                await semaphoreSlim.WaitAsync(isBLECancelled.Token);
                isWriteStarting = true;
                try
                {
                    if (((App)Application.Current).isConnectedtoBluetooth)
                    {
                        if (!disableBLECommands)
                        {
                            await StartUpdate();

                            if (updateCharacteristic == true)
                            {
                                // Stays true for the rest of the exchange, so a DisconnectBLE or
                                // QuickConnect during it skips its link calls.
                                disableBLECommands = true;
                                isWriteStarting = false;

                                // For a write whose byte 2 is 11, canID goes into byte 4. A read
                                // puts canID into byte 2, so a read with canID 0x20 sends byte 2 =
                                // 0x20. A write also stores indexValue at indexPositionToWriteTo,
                                // so with both defaults byte 0 is set to 0x00.
                                if (!isRead && dataArrayToWrite[2] == 11) { dataArrayToWrite[4] = canID; }
                                if (isRead) { dataArrayToWrite[2] = canID; ReadIDCopy = canID; }
                                if (!isRead) { indexIDNumberToWriteCopy = dataArrayToWrite[2]; dataArrayToWrite[indexPositionToWriteTo] = indexValue; }

                                // Falls back to the frame's byte 2 when canID is 0.
                                tempCanID = canID;

                                if(tempCanID == 0)
                                {
                                    tempCanID = dataArrayToWrite[2];
                                }

                                string c = "Can ID: " + tempCanID;

                                // From the second pass on, RetryBLECommand waits 100 ms and
                                // resubscribes the handler. The loop stops on the first reply or
                                // when the counter reaches maxRetries + 1. If each pass raises the
                                // counter by one, passes run at counts 0 through 5 and the raise
                                // to 6 ends the loop.
                                memFailCounter = 0;
                            int maxRetries = 5;
                                while (memFailCounter <= maxRetries)
                                {


                                    if (memFailCounter >= 1)
                                    {
                                       await RetryBLECommand();
                                    }

                                    bool isSent = false;
                                    isSent = await SendCommandCommnad(dataArrayToWrite);    //Send command
                                    alkoWriteFinish = isSent;

                                    if (isSent && sendAllData)
                                    {
                                        await Task.Delay(300); //Breath time for user programming updataes
                                    }

                                   
                                    if(await CheckIfNull(cancelTokenDeviceConnect.Token, canID) || memFailCounter == maxRetries + 1)
                                    {
                                        memFailCounter = 0;
                                        break;
                                    }
                                }



                                await StopUpdate();
                            }
                            else
                            {
                                // Notifications could not be turned on, so this path sends nothing
                                // and only tries StartUpdate again.
                                await StartUpdate();
                            }
                        }
                    }
                    else
                    {
                        
                        // The app reports no connection although the device state passed the check
                        // above. The link is dropped, the device forgotten and the semaphore
                        // released here, so the finally sees CurrentCount 1 and skips its own
                        // release.
                        await DisconnectBLE();
                        BluetoothAdapter.deviceToConnect = null;
                        try
                        {
                            semaphoreSlim.Release();

                        }
                        catch
                        {

                        }
                       
                    }

                    // The storage key is the reply's own byte 2, not tempCanID (see
                    // AddToDataDictionary).
                    Task<bool> task = AddToDataDictionary((byte)tempCanID);

                    isBusyWrite = false;

                    disableBLECommands = false;

                    return await task;
                }
                finally
                {
                    // Releases only while the slot is still held, since DisconnectBLE or the
                    // branch above may already have released it.
                    if (semaphoreSlim.CurrentCount == 0)
                    {
                        semaphoreSlim.Release();
                        isBLECancelled.Dispose();
                    }
                }

            }
        }

        /// <summary>
        /// Single read exchange without retries, run one at a time through test. It sends only when
        /// notifications are already on and otherwise returns false. It patches byte 2 with canID,
        /// writes, waits in CheckIfNull, and stores a reply through AddToDataDictionary. Unlike
        /// BLEWriteData, it neither starts nor stops notifications.
        /// </summary>
        public async Task<bool> AlKoReadData(byte[] dataArrayToWrite, byte canID, bool isRead, byte indexPositionToWriteTo = 0x00, byte indexValue = 0x00)
        {
            var tcs = new TaskCompletionSource<bool>();
            bool isNull = false;

            await semaphoreSlimAlKoRead.WaitAsync();
            try
            {
                if (updateCharacteristic == true)
                {
                    AlKoReadDataEnabled = true;
                    dataArrayToWrite[2] = canID;
                    alkoWriteFinish = await SendCommandAlko(dataArrayToWrite);
                    ReadIDCopy = canID;
                    isNull = await CheckIfNull(cancelTokenDeviceConnect.Token, canID);
                    // Counts reads in a row that got no reply. Three misses take alKofails to 1, 2
                    // and 3; the third triggers a full reset of the link and notifications, sets
                    // it back to 0 and returns false.
                    if (isNull == false)
                    {
                        alKofails++;


                        if (alKofails == 3)
                        {
                            await DisconnectBLE();
                            await Task.Delay(200);
                            await StopUpdate();
                            await Task.Delay(200);
                            await QuickConnect();
                            await Task.Delay(200);
                            await StartUpdate();
                            await Task.Delay(200);
                            alKofails = 0;
                            tcs.TrySetResult(false);
                            return await tcs.Task;
                        }
                    }

                    // A reply clears the failure run, so only consecutive misses count.
                    if (isNull)
                    {
                        alKofails = 0;
                    }

                    // After a first or second miss the dictionary step still runs, and returns
                    // false if resultWrite is null.
                    Task<bool> task = AddToDataDictionary(canID);

                    isBusyWrite = false;
                    disableBLECommands = false;
                    return await task;
                }
                else
                {
                    tcs.TrySetResult(false);
                    return await tcs.Task;
                }
            }
            finally
            {
                semaphoreSlimAlKoRead.Release();
                canID = 0;
            }
        }

        /// <summary>
        /// Write used by BLEWriteData; a write that throws raises memFailCounter so the retry loop
        /// counts it.
        /// </summary>
        private async Task<bool> SendCommandCommnad(byte[] data)
        {
            var success = false;
            try
            {
                success = await BluetoothAdapter._characteristicWrite.WriteAsync(data);
            }
            catch (Exception e)
            {
                memFailCounter++;
                success = false;
            }

            return await Task.FromResult(success);
        }


        /// <summary>
        /// Write used by AlKoReadData; a write that throws shows a toast and leaves memFailCounter
        /// alone.
        /// </summary>
        private async Task<bool> SendCommandAlko(byte[] data)
        {
            var success = false;
            try
            {
                success = await BluetoothAdapter._characteristicWrite.WriteAsync(data);
            }
            catch (Exception e)
            {
                
                string message = "Failed to send command";
                DependencyService.Get<IMessage>().ShortToast(message);
                success = false;
            }

            return await Task.FromResult(success);
        }

        /// <summary>
        /// Resubscribing before a resend restores the handler if StopUpdate or DisconnectBLE
        /// removed it.
        /// </summary>
        private async Task RetryBLECommand()
        {
            await Task.Delay(100); //delay thread some more. Seems to work better.
            RaiseEventHandler();
        }

        static readonly object lockCode = new object();
        /// <summary>
        /// Returns true once _ValueUpdated has stored a reply. It polls on a pool thread until
        /// temparray or resultWrite is the very array held in CharacteristicUpdateBytesValue. The
        /// wait lasts 2000 ms, or 1 s for canIDRead 216 or 106, counted after an initial 20 ms
        /// delay.
        /// </summary>
        private async Task<bool> CheckIfNull(CancellationToken cts, int canIDRead)
        {
            await Task.Delay(20);
            var CheckIfNullTimeout = DateTimeOffset.UtcNow.Add(TimeSpan.FromMilliseconds(2000));
            var tcs = new TaskCompletionSource<bool>();
            await waitForValue.WaitAsync();
            try
            {
                await Task.Run(() =>
                {

                    if (canIDRead == 216 || canIDRead == 106)
                    {
                        CheckIfNullTimeout = DateTimeOffset.UtcNow.Add(TimeSpan.FromSeconds(1));
                    }


                    while (DateTimeOffset.UtcNow < CheckIfNullTimeout)
                    {
                        bool check = cts.IsCancellationRequested;

                        // A non-4 reply is consumed by nulling temparray, so the next call waits
                        // for a fresh one. A reply in resultWrite stays matchable until
                        // AddToDataDictionary clears it.
                        if (temparray == CharacteristicUpdateBytesValue)
                        {
                            temparray = null;
                            tcs.TrySetResult(true);
                            break;
                        }
                        else if (resultWrite == CharacteristicUpdateBytesValue)
                        {
                            tcs.TrySetResult(true);
                            break;
                        }
                        else if (DateTimeOffset.UtcNow >= CheckIfNullTimeout)
                        {
                            memFailCounter++;
                            tcs.TrySetResult(false);
                            break;
                        }
                    }

                    // When the loop ends by time without a match, the result is false.
                    // memFailCounter is raised whichever way the timeout is seen.
                    if (!tcs.Task.IsCompleted)
                    {
                        memFailCounter++;
                        tcs.TrySetResult(false);
                    }
                });
                return await tcs.Task;
            }
            finally
            {
                waitForValue.Release();
            }
        }

        /// <summary>
        /// Stores the latest reply held in resultWrite, keyed by its byte 2 rather than by
        /// idToRead, then clears resultWrite so a later CheckIfNull cannot match it again. With no
        /// pending reply it returns false; an exception, including a reply shorter than three
        /// bytes, clears temparray and also gives false.
        /// </summary>
        private async Task<bool> AddToDataDictionary(byte idToRead)
        {
            bool result = false;
            if (resultWrite == null)
            {
                return result;
            }

            try
            {
                idToRead = resultWrite[2];

                result = await storeData.DataDictionaryTableAsync(idToRead, resultWrite);
                resultWrite = null;

                return await Task.FromResult(result);
            }
            catch (Exception e)
            {
                temparray = null;
                return await Task.FromResult(result);
            }
        }

        /// <summary>
        /// Removing before adding keeps repeated calls from stacking extra ValueUpdated
        /// subscriptions on the read characteristic.
        /// </summary>
        public void RaiseEventHandler()
        {
            BluetoothAdapter._characteristicRead.ValueUpdated -= _ValueUpdated;
            BluetoothAdapter._characteristicRead.ValueUpdated += _ValueUpdated;
        }
        /// <summary>
        /// Turns notifications on once per session: a Connected device gets StartUpdatesAsync and
        /// the handler. A failure there is swallowed and leaves updateCharacteristic false, so
        /// callers send nothing. A device in any other state is disconnected and quick-reconnected,
        /// and StartUpdate runs again only if the device then reports Connected.
        /// </summary>
        public async Task StartUpdate()
        {
            if (BluetoothAdapter.deviceToConnect == null)
            {
                return;
            }

            if (BluetoothAdapter.deviceToConnect.State == DeviceState.Connected)
            {
                if (!updateCharacteristic)
                {
                    try
                    {
                        await BluetoothAdapter._characteristicRead.StartUpdatesAsync();
                        ((App)Application.Current).miscBind.Loading = true;
                        updateCharacteristic = true;
                        RaiseEventHandler();

                    }
                    catch
                    {

                    }
                }
            }
            else
            {
                updateCharacteristic = false;
                await DisconnectBLE();

                await QuickConnect();

                if (BluetoothAdapter.deviceToConnect != null && BluetoothAdapter.deviceToConnect.State == DeviceState.Connected)
                {
                    await StartUpdate();
                }

            }
        }
        /// <summary>
        /// Errors from stopping are ignored; the finally always unsubscribes and clears the flags,
        /// so the next exchange calls StartUpdate afresh.
        /// </summary>
        public async Task StopUpdate()
        {
            try
            {
                await BluetoothAdapter._characteristicRead.StopUpdatesAsync();
            }
            catch
            {

            }
            finally
            {
                BluetoothAdapter._characteristicRead.ValueUpdated -= _ValueUpdated; //Unsub for saftey
                ((App)Application.Current).miscBind.Loading = false;
                updateCharacteristic = false;
            }
        }
        /// <summary>
        /// Does nothing when no device has been chosen. While disableBLECommands is set, the real
        /// disconnect and the semaphore release are skipped. The app flags, the button and
        /// disableBLECommands are still reset, so a later call does disconnect.
        /// </summary>
        public async Task DisconnectBLE()
        {
            if (BluetoothAdapter.deviceToConnect != null)
            {
                try
                {
                    try
                    {
                        if (!disableBLECommands)
                        {
                            BluetoothAdapter._characteristicRead.ValueUpdated -= _ValueUpdated;
                            await BluetoothAdapter.Adapter.DisconnectDeviceAsync(BluetoothAdapter.deviceToConnect);

                            // Frees a slot held by BLEWriteData so waiting exchanges can go on
                            // after the link drops, unless the exchange is still starting.
                            if (semaphoreSlim.CurrentCount == 0 && !isWriteStarting)
                            {
                                try
                                {
                                    semaphoreSlim.Release();
                                }
                                catch (Exception e)
                                {
                                }

                            }
                        }
                    }
                    catch (Exception e)
                    {
                    }

                    ((App)Application.Current).isConnectedtoBluetooth = false;
                    ((App)Application.Current).miscBind.Loading = false;
                    isBusyWrite = false;
                    disableBLECommands = false;
                    TurnBluetoothMainmenuButtonOff();
                }
                catch (Exception e)
                {
                }
            }
        }
    }
}

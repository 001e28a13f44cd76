// Stand-in for Plugin.BLE's platform side: Bluetooth is on, and the adapter reaches the devices
// in its Devices list (the vehicle unit stand-in) instead of a radio. A device that is out of range
// or refuses fails to connect with DeviceConnectionException, as a real link does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Plugin.BLE.Abstractions;
using Plugin.BLE.Abstractions.Contracts;
using Plugin.BLE.Abstractions.EventArgs;
using Plugin.BLE.Abstractions.Exceptions;

namespace Plugin.BLE
{
    public class BluetoothLE : IBluetoothLE
    {
        BluetoothState state = BluetoothState.On;

        public event EventHandler<BluetoothStateChangedArgs> StateChanged;
        public BluetoothState State
        {
            get { return state; }
            set
            {
                var old = state;
                state = value;
                if (old != value) StateChanged?.Invoke(this, new BluetoothStateChangedArgs(old, value));
            }
        }
        public bool IsOn => state == BluetoothState.On;
        public IAdapter Adapter { get; } = new Adapter();
    }

    public class Adapter : IAdapter
    {
        /// <summary>Devices in range of this adapter; each counts as paired with the phone.</summary>
        public List<VehicleUnit> Devices { get; } = new List<VehicleUnit>();

        public event EventHandler<DeviceEventArgs> DeviceDiscovered;
        public int ScanTimeout { get; set; } = 10000;

        public async Task StartScanningForDevicesAsync(CancellationToken cancellationToken = default)
        {
            foreach (var device in Devices.Where(d => d.InRange).ToList())
                DeviceDiscovered?.Invoke(this, new DeviceEventArgs { Device = device });
            try { await Task.Delay(ScanTimeout, cancellationToken); }
            catch (TaskCanceledException) { }
        }

        public Task StopScanningForDevicesAsync() => Task.CompletedTask;

        /// <summary>
        /// The services filter is ignored in this stub, and every listed device is returned whether
        /// in range or not, unlike Plugin.BLE, which asks the system for its connected or paired
        /// devices.
        /// </summary>
        public IReadOnlyList<IDevice> GetSystemConnectedOrPairedDevices(Guid[] services = null) => Devices.ToList();

        /// <summary>
        /// This stub ignores connectParameters and cancellationToken and sets Connected at once,
        /// with no Connecting state in between as a real connection goes through.
        /// </summary>
        public Task ConnectToDeviceAsync(IDevice device, ConnectParameters connectParameters = default, CancellationToken cancellationToken = default)
        {
            var unit = device as VehicleUnit;
            if (unit == null || !unit.InRange)
                throw new DeviceConnectionException(device.Id, device.Name, "Device is not in range");
            unit.State = DeviceState.Connected;
            return Task.CompletedTask;
        }

        public async Task<IDevice> ConnectToKnownDeviceAsync(Guid deviceGuid, ConnectParameters connectParameters = default, CancellationToken cancellationToken = default)
        {
            var unit = Devices.FirstOrDefault(d => d.Id == deviceGuid);
            if (unit == null)
                throw new DeviceConnectionException(deviceGuid, null, "Unknown device");
            await ConnectToDeviceAsync(unit, connectParameters, cancellationToken);
            return unit;
        }

        public Task DisconnectDeviceAsync(IDevice device)
        {
            if (device is VehicleUnit unit) unit.State = DeviceState.Disconnected;
            return Task.CompletedTask;
        }
    }
}

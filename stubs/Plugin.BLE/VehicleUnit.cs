// Stand-in for the vehicle's control unit behind the Plugin.BLE stand-in: one device with the
// generic access and attribute services and a UART service (write 6e400002, notify 6e400003). It
// records every frame the app writes and answers each write on the notify characteristic: with the
// frame it was given for the CAN ID asked for (byte 2 of a read, byte 4 of an ID 11 frame), or
// else with the written frame itself as acknowledgement. Frames come from the start or a test.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Plugin.BLE.Abstractions;
using Plugin.BLE.Abstractions.Contracts;
using Plugin.BLE.Abstractions.EventArgs;

namespace Plugin.BLE
{
    public class VehicleUnit : IDevice
    {
        public static readonly Guid UartService = Guid.Parse("6e400001-b5a3-f393-e0a9-e50e24dcca9e");
        public static readonly Guid WriteCharacteristic = Guid.Parse("6e400002-b5a3-f393-e0a9-e50e24dcca9e");
        public static readonly Guid NotifyCharacteristic = Guid.Parse("6e400003-b5a3-f393-e0a9-e50e24dcca9e");

        readonly ConcurrentDictionary<byte, byte[]> frames = new ConcurrentDictionary<byte, byte[]>();
        readonly IReadOnlyList<IService> services;

        public VehicleUnit(string name)
        {
            Name = name;
            Notify = new UnitCharacteristic(NotifyCharacteristic, null);
            var write = new UnitCharacteristic(WriteCharacteristic, Answer);
            services = new IService[]
            {
                new UnitService(Guid.Parse("00001800-0000-1000-8000-00805f9b34fb")),
                new UnitService(Guid.Parse("00001801-0000-1000-8000-00805f9b34fb")),
                new UnitService(UartService, write, Notify),
            };
        }

        public Guid Id { get; } = Guid.NewGuid();
        public string Name { get; }
        public int Rssi { get; set; } = -60;
        public DeviceState State { get; set; } = DeviceState.Disconnected;
        public bool InRange { get; set; } = true;
        public UnitCharacteristic Notify { get; }
        public ConcurrentQueue<byte[]> Written { get; } = new ConcurrentQueue<byte[]>();

        /// <summary>Gives the unit the frame it sends for the CAN ID held in the frame's byte 2.</summary>
        public void SetFrame(byte[] frame) => frames[frame[2]] = frame;

        public Task<bool> UpdateRssiAsync() => Task.FromResult(State == DeviceState.Connected);

        public Task<IReadOnlyList<IService>> GetServicesAsync(CancellationToken cancellationToken = default)
        {
            return Task.FromResult(services);
        }

        void Answer(byte[] written)
        {
            var copy = (byte[])written.Clone();
            Written.Enqueue(copy);
            byte id = copy.Length > 4 && copy[2] == 11 ? copy[4] : copy[2];
            var reply = frames.TryGetValue(id, out var frame) ? (byte[])frame.Clone() : copy;
            Task.Run(async () => { await Task.Delay(5); Notify.Raise(reply); });
        }
    }

    public class UnitService : IService
    {
        readonly ICharacteristic[] characteristics;

        public UnitService(Guid id, params ICharacteristic[] characteristics)
        {
            Id = id;
            this.characteristics = characteristics;
        }

        public Guid Id { get; }

        public Task<ICharacteristic> GetCharacteristicAsync(Guid id)
        {
            return Task.FromResult(Array.Find(characteristics, c => c.Id == id));
        }
    }

    public class UnitCharacteristic : ICharacteristic
    {
        readonly Action<byte[]> onWrite;
        bool updating;

        public UnitCharacteristic(Guid id, Action<byte[]> onWrite)
        {
            Id = id;
            this.onWrite = onWrite;
        }

        public event EventHandler<CharacteristicUpdatedEventArgs> ValueUpdated;
        public Guid Id { get; }
        public byte[] Value { get; private set; } = new byte[0];

        public Task<bool> WriteAsync(byte[] data, CancellationToken cancellationToken = default)
        {
            onWrite?.Invoke(data);
            return Task.FromResult(true);
        }

        public Task StartUpdatesAsync(CancellationToken cancellationToken = default)
        {
            updating = true;
            return Task.CompletedTask;
        }

        public Task StopUpdatesAsync(CancellationToken cancellationToken = default)
        {
            updating = false;
            return Task.CompletedTask;
        }

        /// <summary>Notifies a value while updates are on; without them it is lost, as on a device.</summary>
        public void Raise(byte[] value)
        {
            if (!updating) return;
            Value = value;
            ValueUpdated?.Invoke(this, new CharacteristicUpdatedEventArgs(this));
        }
    }
}

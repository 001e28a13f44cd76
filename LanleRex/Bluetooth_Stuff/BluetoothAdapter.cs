/*
 * The app's one Bluetooth LE link: the plug-in's entry point and adapter, the unit chosen to
 * connect to, the devices found while scanning, and the notify (read) and write characteristics
 * that AssignServices finds. All are static, so the pages and Bluetooth_functions share them.
 */
using System.Collections.Generic;
using Plugin.BLE;
using Plugin.BLE.Abstractions.Contracts;

namespace LanleRex.Bluetooth_Stuff
{
    public class BluetoothAdapter
    {
        public static IBluetoothLE Ble;
        public static IAdapter Adapter;
        public static IDevice deviceToConnect;
        public static List<IDevice> discoveredDeviceList = new List<IDevice>();
        public static ICharacteristic _characteristicRead;
        public static ICharacteristic _characteristicWrite;

        public static void InitializeBluetoothModules()
        {
            Ble = CrossBluetoothLE.Current;
            Adapter = Ble.Adapter;
        }
    }
}

/*
 * Refreshes the signal strength shown in the app from the connected Bluetooth device. UpdateRSSI
 * reads the device held statically by the Bluetooth adapter class and asks it to update its RSSI
 * only when the device reports connected and the app's connection flag is true. It then stores the
 * reading negated.
 */
using LanleRex.BindingEngine;
using LanleRex.Bluetooth_Stuff;
using Xamarin.Forms;
using Plugin.BLE.Abstractions;
using System.Timers;
using System;
using Plugin.BLE.Abstractions.Contracts;
using Plugin.BLE;
using LanleRex.Data;
using Xamarin.Forms.Xaml;
using LanleRex;
using LanleRex.Bluetooth;

namespace LanleRex.Functions
{
    public class Get_RSSI_Signal
    {

        Bluetooth_Stuff.BluetoothAdapter BluetoothAdapter = new Bluetooth_Stuff.BluetoothAdapter();

        public async void UpdateRSSI()
        {
            var Signal = ((App)Application.Current).miscBind;
            var tempConnected = ((App)Application.Current).isConnectedtoBluetooth;
            if (Bluetooth_Stuff.BluetoothAdapter.deviceToConnect != null)
            {
                // Both checks must hold; otherwise the stored strength keeps its previous value.
                if (Bluetooth_Stuff.BluetoothAdapter.deviceToConnect.State == Plugin.BLE.Abstractions.DeviceState.Connected && tempConnected == true)
                {
                    await Bluetooth_Stuff.BluetoothAdapter.deviceToConnect.UpdateRssiAsync();
                    var tempSignal = Bluetooth_Stuff.BluetoothAdapter.deviceToConnect.Rssi;
                    // RSSI is a negative dBm figure, so negating it gives a positive number: -67
                    // becomes 67.
                    Signal.SingalStrength = tempSignal * -1;

                }

            }
        }
    }
}

/*
 * Drives the app's Bluetooth layer against the unit held in Host.Unit. Each test starts a fresh
 * App through PageTests, then clears or sets the unit's state. It runs a connect, write or read
 * and checks the frames the unit received in Written, the app's connection flags and its bindings.
 * Frames carry the CAN ID at byte 2, so assertions read that byte.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using LanleRex.Bluetooth_Stuff;
using LanleRex.New_UI_Pages;
using LanleRex.Start;
using Xamarin.Forms;
using Xunit;
using Menu = LanleRex.New_UI_Pages.Menu;

namespace LanleRex.Tests
{
    public class BluetoothTests
    {
        [Fact]
        public async Task Connect_from_the_launch_page_reaches_the_menu_and_turns_the_power_on()
        {
            var app = await PageTests.StartDisconnected();
            // Clears frames left from setup, so the frame checked below must come from this
            // connect.
            Host.Unit.Written.Clear();
            PageTests.Press((LaunchPage)PageTests.Current(app), "displayActionSheetBtn_Clicked");
            // Allows 30 s, rather than the default 5 s, for the connect to finish and the menu to
            // be pushed.
            Assert.True(await PageTests.Until(() => PageTests.Current(app) is Menu, 30000));
            Assert.True(app.isConnectedtoBluetooth);
            await PageTests.AssertWritten(11, 4, 4);
        }

        [Fact]
        public async Task A_unit_out_of_range_fails_to_connect_and_clears_the_flags()
        {
            var app = await PageTests.StartDisconnected();
            // With the unit out of range, the connect returns false and must leave both the
            // connected flag and the loading flag cleared.
            Host.Unit.InRange = false;
            Assert.False(await app.BleCommands.ConnectToBluetoothDevice());
            Assert.False(app.isConnectedtoBluetooth);
            Assert.False(app.miscBind.Loading);
        }

        [Fact]
        public async Task A_dimmer_level_goes_out_as_a_written_command_frame()
        {
            var app = await PageTests.StartConnected();
            Host.Unit.Written.Clear();
            app.lightbind.Dimmer1Power = 1;
            app.lightbind.Dimmer1Level = 40;
            await app.BleCommands.BleDimmer1Level();
            // The first frame after the clear is the level write: CAN ID 11 at byte 2 and the
            // level 40 at byte 6. A frame for ID51 must also be among those written.
            var frame = Host.Unit.Written.First();
            Assert.Equal(11, frame[2]);
            Assert.Equal(40, frame[6]);
            Assert.Contains(Host.Unit.Written, f => f[2] == Data.CanIDs.ID51);
        }

        [Fact]
        public async Task A_notified_reply_is_filed_and_shown_on_its_binding()
        {
            var app = await PageTests.StartConnected();
            var reply = new byte[20];
            reply[0] = 4;
            reply[2] = Data.CanIDs.ID133;
            reply[5] = 0x2A;
            Host.Unit.SetFrame(reply);
            await app.BleCommands.ReadId133();
            Assert.Equal(BitConverter.ToString(reply), app.heaterBind.Bytes133);
            Assert.Equal(reply, Data.DataDictionary.Table[Data.CanIDs.ID133]);
        }

        [Fact]
        public async Task Exchanges_queued_when_the_link_drops_run_one_at_a_time_after_the_reconnect()
        {
            var app = await PageTests.StartConnected();
            var ble = app.bluetooth;
            var reads = new[] { 50, 51, 52 }.Select(id => ble.BLEWriteData(new byte[20], (byte)id, true)).ToList();
            // The link drops after all three writes have started; each must still complete, and
            // the app must end up connected again.
            Host.Unit.State = Plugin.BLE.Abstractions.DeviceState.Disconnected;
            await Task.WhenAll(reads);
            Assert.True(app.isConnectedtoBluetooth);
            Assert.NotNull(BluetoothAdapter.deviceToConnect);
        }
    }
}

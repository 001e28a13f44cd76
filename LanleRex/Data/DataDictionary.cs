/*
 * The table of replies from the control unit: AddToDataDictionary files each reply under the CAN
 * ID in its byte 2, replacing the one before, so the latest frame of every ID can be read back.
 * Reply 133 is also shown as text on the heater binding's debug bytes (Bytes133).
 */
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace LanleRex.Data
{
    public class DataDictionary
    {
        public static ConcurrentDictionary<byte, byte[]> Table = new ConcurrentDictionary<byte, byte[]>();

        public Task<bool> DataDictionaryTableAsync(byte canID, byte[] reply)
        {
            Table[canID] = reply;
            if (canID == CanIDs.ID133 && Application.Current is App app)
            {
                app.heaterBind.Bytes133 = BitConverter.ToString(reply);
            }
            return Task.FromResult(true);
        }
    }
}

/*
 * The 20-byte frames that BleCommands hands to BLEWriteData. Byte 2 of each frame holds the CAN ID
 * it is written to (11 for the command frame, NNN for writeArrayNNN) and data byte N of that ID
 * sits at N + 4 (see BytePosition). Each App holds one set, so the values a command places in a
 * frame stay there for the next command that sends the same frame. readArrayBuffer is the one
 * read request; BLEWriteData puts the CAN ID to read into its byte 2.
 */
namespace LanleRex.Data
{
    public class ReadWriteArrays
    {
        public static byte[] readArrayBuffer = new byte[20];

        public byte[] writeArray11 = Frame(CanIDs.ID11);
        public byte[] debuggingArray = Frame(CanIDs.ID11);
        public byte[] writeArray144 = Frame(CanIDs.ID144);
        public byte[] writeArray173 = Frame(CanIDs.ID173);
        public byte[] writeArray175 = Frame(CanIDs.ID175);
        public byte[] writeArray176 = Frame(CanIDs.ID176);
        public byte[] writeArray177 = Frame(CanIDs.ID177);
        public byte[] writeArray178 = Frame(CanIDs.ID178);
        public byte[] writeArray180 = Frame(CanIDs.ID180);
        public byte[] writeArray182 = Frame(CanIDs.ID182);

        static byte[] Frame(byte canID)
        {
            var frame = new byte[20];
            frame[2] = canID;
            return frame;
        }
    }
}

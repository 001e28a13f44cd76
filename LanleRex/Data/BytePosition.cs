/*
 * Byte offsets into a message buffer: data byte N for a CAN ID sits at N + 4, because
 * Positionbuffer and Byte0 are both 4.
 */
using System;

namespace LanleRex.Data
{
    public class BytePosition
    {
        public const byte NullValue = 0x00;

        //Begining of Byte Stream
        public const byte Positionbuffer = 4;

        //Writing one to a CAN ID
        public const byte Byte0 = 4;
        public const byte Byte1 = 5;
        public const byte Byte2 = 6;
        public const byte Byte3 = 7;
        public const byte Byte4 = 8;
        public const byte Byte5 = 9;
        public const byte Byte6 = 10;
        public const byte Byte7 = 11;



     
    }
}

/*
 * Named CAN ID numbers for messages exchanged with the power unit. Each IDnnn field holds nnn
 * written in hex, for example ID52 = 0x34 = 3 × 16 + 4 = 52. CanID and Buffer are extra slots.
 * Every field is public, static and writable, so any code can change an ID for the whole app.
 */
using System;

namespace LanleRex.Data
{
    public class CanIDs
    {
        /// <summary>
        /// Starts at 0, like Buffer, until some code assigns it.
        /// </summary>
        public static byte CanID;
        public static byte Buffer = 0x00;
        public static byte ID11 = 0x0B; //read if heater dial controls are powered by electric or not         
        public static byte ID50 = 0x32; 
        public static byte ID51 = 0x33; 
        public static byte ID52 = 0x34; //Sets power page voltages and leisure battery amps charging
        public static byte ID53 = 0x35; 
        public static byte ID90 = 0x5A; 
        public static byte ID91 = 0x5B; //Sent for heating boost Status 
        public static byte ID106 = 0x6A; 
        public static byte ID107 = 0x6B; 
        public static byte ID109 = 0x6D; //Sets Dimmer 1 and 2 levels from CANID51
        public static byte ID110 = 0x6E; 
        public static byte ID131 = 0x83; 
        public static byte ID132 = 0x84; 
        public static byte ID133 = 0x85; 
        public static byte ID135 = 0x87; 
        public static byte ID136 = 0x88; 
        public static byte ID137 = 0x89; 
        public static byte ID138 = 0x8A; 
        public static byte ID140 = 0x8C; 
        public static byte ID141 = 0x8D; 
        public static byte ID142 = 0x8E; 
        public static byte ID144 = 0x90; //read serial and software version numbers with IDs 131,132 and 133
        public static byte ID173 = 0xAD; //Sets bytes information via bluetooth 
        public static byte ID175 = 0xAF; //pushes warning values on low level values as well as led test toggle 
        public static byte ID176 = 0xB0;
        public static byte ID177 = 0xB1; //heating override
        public static byte ID178 = 0xB2;
        public static byte ID180 = 0xB4; //O2 buttons 
        public static byte ID182 = 0xB6; //updates truma aircon settings iD=2
        public static byte ID184 = 0xB8; //updates truma aircon settings iD=1
        public static byte ID216 = 0xD8; 
    }
}

/*
 * Converts heater timer values counted in quarter hours, that is 4 × hour plus 0 to 3 quarters,
 * into an hour and a minute and back again. The two ConvertTo methods split one value, and
 * ConvertTimeToBytes joins the two parts.
 */
using System;

namespace LanleRex.Functions
{
    public class ConvertHeaterTimerBytesToTime
    {
        /// <summary>
        /// The hour is the whole part of the value divided by four: 30 / 4 = 7.5 gives 7. Any value
        /// below 4, including a negative one, gives 0.
        /// </summary>
        public int ConvertToHourTime(float ByteData)
        {
            double tempValue = 0;

            if (ByteData >= 4)
            {
                double tempValue1 = ByteData / 4;

                double temVal = Math.Truncate(tempValue1);
                tempValue = (float)temVal; ;

            }
            else if (ByteData == 0)
            {

                tempValue = 0;
            }
            else if (ByteData == 1)
            {

                tempValue = 0;

            }
            else if (ByteData == 2)
            {
                tempValue = 0;

            }
            else if (ByteData == 3)
            {
                tempValue = 0;
            }
            return (int)tempValue;

        }
        /// <summary>
        /// Minutes come from the fraction left after dividing by four: 30 / 4 = 7.5 leaves 0.5,
        /// which gives 30. Values 1 to 3 map straight to 15, 30 and 45. A fraction that is not an
        /// exact quarter, or a negative value, gives 0.
        /// </summary>
        public int ConvertToMinuteTime(float ByteData)
        {
            double tempValue = 0;

            if (ByteData >= 4)
            {
                double tempValue1 = ByteData / 4;


                double decimalNo1 = tempValue1 - Math.Truncate(tempValue1);
                if (decimalNo1 == 0.25)
                {
                    tempValue = 15;

                }
                else
                if (decimalNo1 == 0.50)
                {
                    tempValue = 30;

                }
                else
                if (decimalNo1 == 0.75)
                {
                    tempValue = 45;

                }
                else
                {
                    tempValue = 0;
                }


            }
            else if (ByteData == 0)
            {

                tempValue = 0;
            }
            else if (ByteData == 1)
            {

                tempValue = 15;

            }
            else if (ByteData == 2)
            {

                tempValue = 30;
            }
            else if (ByteData == 3)
            {

                tempValue = 45;
            }
            return (int)tempValue;

        }

        /// <summary>
        /// Reverses the two methods above: 7 and 30 give 7 × 4 + 2 = 30. Minutes other than 0, 15,
        /// 30 or 45 add nothing.
        /// </summary>
        public int ConvertTimeToBytes(int Hour, int Minute)
        {
            int hourTemp;
            int MinottetempBytes;
            int totalByteValue;

            hourTemp = Hour * 4;


            if (Minute == 0)

            {
                MinottetempBytes = 0;

            }
            else if (Minute == 15)
            {
                MinottetempBytes = 1;
            }
            else if (Minute == 30)
            {
                MinottetempBytes = 2;
            }
            else if (Minute == 45)
            {
                MinottetempBytes = 3;
            }
            else
                MinottetempBytes = 0;


            totalByteValue = hourTemp + MinottetempBytes;


            return totalByteValue;
        }
    }


}

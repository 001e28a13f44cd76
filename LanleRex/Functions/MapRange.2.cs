/*
 * Linear interpolation, for example 5 in 0–10 maps onto 100–200 as 100 + 100 × 0.5 = 150; equal
 * scale1a and scale1b give infinity or NaN.
 */
namespace LanleRex.Functions
{
    public class MapRange
    {
        //Used for allow a range of numbers to map values between the different ranges; Eg 120 to 240volt AC
        public double MapValue(double scale1a, double scale1b, double scale2a, double scale2b, double inputValue)
        {
            return scale2a + (scale2b - scale2a) * ((inputValue - scale1a) / (scale1b - scale1a));
        }
    }
}

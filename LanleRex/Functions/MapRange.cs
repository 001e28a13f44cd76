/*
 * Linearly maps value from inMin..inMax onto outMin..outMax without clamping; for example, 40 in
 * 25..55 gives 0.5.
 */
namespace LanleRex.Functions
{
    public class MapRange
    {
        public double MapValue(double inMin, double inMax, double outMin, double outMax, double value)
        {
            var v = (value - inMin) * (outMax - outMin) / (inMax - inMin) + outMin;
            return (v);
        }
    }
}

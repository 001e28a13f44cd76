/*
 * Empty class with no members; it holds no state and does nothing.
 */
namespace LanleRex.Functions
{
    public class UpdateArrayValues
    {
       
    }
}

/*
 * Declares IFunction, an interface with no members.
 */
namespace LanleRex.Interface
{
    public interface IFunction
    {
    }
}

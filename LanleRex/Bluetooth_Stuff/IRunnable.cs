/*
 * Declares one parameterless Run action for implementers to carry out.
 */
namespace LanleRex.Bluetooth_Stuff
{
	public interface IRunnable
	{
		void Run();
	}
}

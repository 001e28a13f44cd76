/*
 * Platform hook that shows a message as a long or short toast.
 */
namespace LanleRex.Functions
{
	public interface IMessage
	{
		void LongToast(string message);
		void ShortToast(string message);
	}
}

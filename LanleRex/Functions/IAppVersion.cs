/*
 * Platform hook returning the app's version string and integer build number.
 */
namespace LanleRex.Functions
{
	public interface IAppVersion
	{
		string GetVersion();
		int GetBuild();

	}
}

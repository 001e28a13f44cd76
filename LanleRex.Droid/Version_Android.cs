/*
 * Supplies the installed package's version name and integer version code to Xamarin.Forms code
 * through DependencyService, reading both from the PackageInfo of the application context's own
 * package.
 */
using Xamarin.Forms;
using LanleRex.Functions;

[assembly: Dependency(typeof(LanleRex.Droid.Version_Android))]

namespace LanleRex.Droid
{
	class Version_Android : IAppVersion
	{
		#region IAppVersion implementation

		public string GetVersion ()
		{
			Android.Content.Context app = Android.App.Application.Context;
			Android.Content.PM.PackageManager manager = app.PackageManager;
			// Flags 0 asks only for the basic package info, which already includes both version
			// fields.
			Android.Content.PM.PackageInfo info = manager.GetPackageInfo (app.PackageName, 0);
			return info.VersionName;
		}

		public int GetBuild()
		{
			Android.Content.Context app = Android.App.Application.Context;
			Android.Content.PM.PackageManager manager = app.PackageManager;
			Android.Content.PM.PackageInfo info = manager.GetPackageInfo (app.PackageName, 0);
			return info.VersionCode;
		}

		#endregion
	}
}

/*
 * Supplies app information through the Xamarin.Forms dependency service: the version name read
 * from the installed package, and a DPI scale fixed at 1.0.
 */
using Android.App;
using EscapeGameFrameWork2.Util;

[assembly: Xamarin.Forms.Dependency(typeof(FenteBex.Droid.AppSystemInfo))]
namespace FenteBex.Droid
{
    public class AppSystemInfo : IGameSystemInfo
    {
        public string GetAppVersionString()
        {
            var context = Application.Context;
            return context.PackageManager.GetPackageInfo(context.PackageName, 0).VersionName;
        }

        public double GetDpiScale()
        {
            return 1.0;
        }
    }
}

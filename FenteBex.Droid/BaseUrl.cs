/*
 * Gives web views the base URL of the app's bundled Content asset folder.
 */
[assembly: Xamarin.Forms.Dependency(typeof(FenteBex.Droid.BaseUrl))]
namespace FenteBex.Droid
{
    public class BaseUrl : WebViewPage.IBaseUrl
    {
        public string Get()
        {
            return "file:///android_asset/Content/";
        }
    }
}

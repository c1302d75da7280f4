/*
 * Starts the Xamarin.Forms app in a landscape activity that handles screen size and orientation
 * changes itself instead of being recreated.
 */
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.OS;

using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace FenteBex.Droid
{
    [Activity(Label = "FenteBex",
              Icon = "@drawable/icon",
              Theme = "@style/MainTheme",
              MainLauncher = false,
              ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation,
              ScreenOrientation = ScreenOrientation.Landscape)]
    public class MainActivity : FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            TabLayoutResource = Resource.Layout.Tabbar;
            ToolbarResource = Resource.Layout.Toolbar;

            // Set before the app loads so RequireReview has an activity to build its dialog on.
            RequireReview.CurrentActivity = this;

            base.OnCreate(bundle);

            // Forms.Init must run before LoadApplication.
            Forms.Init(this, bundle);
            LoadApplication(new App());
        }

    }
}

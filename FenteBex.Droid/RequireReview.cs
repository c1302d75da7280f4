/*
 * Asks the user, in a dialog on the activity stored by MainActivity, to rate the app, and on OK
 * opens its store page. The title, text and button labels are read when Execute runs, so they must
 * be set first.
 */
using Android.App;
using Android.Content;
using Android.Net;

[assembly: Xamarin.Forms.Dependency(typeof(FenteBex.Droid.RequireReview))]
namespace FenteBex.Droid
{
	public class RequireReview : IRequireReview
	{
		/// <summary>
		/// Set in MainActivity.OnCreate; Execute builds the dialog on it.
		/// </summary>
		internal static Activity CurrentActivity;
		public string DialogTitle { get; set; }
		public string DialogText { get; set; }
		public string DialogOkLabel { get; set; }
		public string DialogCancelLabel { get; set; }

		public void Execute()
		{
			new AlertDialog.Builder(CurrentActivity).SetTitle(DialogTitle)
				.SetMessage(DialogText)
				.SetPositiveButton(DialogOkLabel, (s, a) =>
				{
					string packageName = Application.Context.PackageName;
					try
					{
						// The market scheme opens the store app; if no app handles it, the catch
						// opens the web page instead.
						Intent intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse("market://details?id=" + packageName));
						// NewTask is needed because the activity is started from the application
						// context, not an activity.
						intent.AddFlags(ActivityFlags.NewTask);
						Application.Context.StartActivity(intent);
					}
					catch (ActivityNotFoundException)
					{
						Intent intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse("http://play.google.com/store/apps/details?id=" + packageName));
						intent.AddFlags(ActivityFlags.NewTask);
						Application.Context.StartActivity(intent);
					}
				})
				.SetNegativeButton(DialogCancelLabel, (s, a) => { })
				.Create().Show();
		}
	}
}

using System;
using Android.Views;
using FenteBex.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace FenteBex.Tests
{
    /// <summary>Starts the real MainActivity on the Android stand-in, as Android does, with a fresh app folder.</summary>
    sealed class Phone : IDisposable
    {
        readonly TempStorage storage = new TempStorage();

        public Phone(string locale = "en_US")
        {
            DeviceClock.Reset();
            Android.App.AlertDialog.Showing.Clear();
            Android.Content.Context.BrowserHistory.Clear();
            Java.Util.Locale.Default = new Java.Util.Locale(locale);
            Activity = new MainActivity();
            Activity.PerformCreate(null);
        }

        public string Folder => storage.Path;

        public MainActivity Activity { get; }

        public Screen Screen => Activity.Screen;

        public MainPage Main => (MainPage)((NavigationPage)Screen.App.MainPage).RootPage;

        public void Wait(long ms) => DeviceClock.Advance(ms);

        /// <summary>Taps the centre of an element.</summary>
        public void Tap(VisualElement element)
        {
            var b = Screen.BoundsOf(element);
            Tap(b.Left + b.Width / 2, b.Top + b.Height / 2);
        }

        public void Tap(int x, int y)
        {
            Screen.Touch(MotionEventActions.Down, x, y);
            Screen.Touch(MotionEventActions.Up, x, y);
            Wait(400);
        }

        public void Dispose() => storage.Dispose();
    }
}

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
            // The app's handlers are async void, as on the phone: they run on no test context.
            System.Threading.SynchronizationContext.SetSynchronizationContext(null);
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

namespace FenteBex.Tests
{
    static class Elements
    {
        /// <summary>The elements of type T below root, in tree order.</summary>
        public static System.Collections.Generic.IEnumerable<T> All<T>(this Element root) where T : Element
        {
            if (root is T t) yield return t;
            foreach (var child in ((IElementController)root).LogicalChildren)
                foreach (var found in All<T>(child)) yield return found;
        }
    }
}

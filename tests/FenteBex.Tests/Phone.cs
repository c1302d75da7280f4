using System;
using System.IO;
using System.Linq;
using System.Windows.Input;
using EscapeGameFrameWork2.CustomControl;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace FenteBex.Tests
{
    /// <summary>The device stand-in started on a fresh app folder, and what the tests look up on its screen.</summary>
    sealed class Phone : IDisposable
    {
        readonly TempStorage storage = new TempStorage();
        readonly string locale;

        public Phone(string locale = "en_US")
        {
            this.locale = locale;
            Restart();
        }

        /// <summary>Starts the app again on the same app folder, as after it was closed.</summary>
        public void Restart() => Device = new AndroidDevice.Device(locale: locale, dataFolder: storage.Path);

        public AndroidDevice.Device Device { get; private set; }

        public string Folder => storage.Path;

        public Screen Screen => Device.Screen;

        public MainPage Main => (MainPage)((NavigationPage)Screen.App.MainPage).RootPage;

        public T Top<T>() where T : Page => (T)((NavigationPage)Screen.Top).RootPage;

        public void Wait(long ms) => Device.Run("wait " + ms, TextWriter.Null);

        /// <summary>Taps an element (at its centre, or the given part of its width), first dragging its scroll view until it is in sight.</summary>
        public void Tap(VisualElement element, double across = 0.5)
        {
            Element scroll = element.Parent;
            while (scroll != null && !(scroll is ScrollView)) scroll = scroll.Parent;
            for (int i = 0; scroll != null && i < 20; i++)
            {
                var e = Screen.BoundsOf(element);
                var s = Screen.BoundsOf((ScrollView)scroll);
                if (e.Top + e.Height / 2 < s.Top + s.Height) break;
                Device.Run($"drag {s.Left + 10} {s.Top + s.Height - 10} {s.Left + 10} {s.Top + s.Height - 310}", TextWriter.Null);
            }
            var b = Screen.BoundsOf(element);
            Device.Tap(b.Left + (int)(b.Width * across), b.Top + b.Height / 2);
        }

        /// <summary>Where a point of the scene, given in the scenario's image coordinates, lies on the scene view in pixels.</summary>
        public (int X, int Y) InScene(int x, int y)
        {
            var view = Main.All<GameMainCanvasView>().Single();
            return ((int)(view.PacOriginX + x * view.Expand), (int)(view.PacOriginY + y * view.Expand));
        }

        /// <summary>Taps a point of the scene, given in the scenario's image coordinates.</summary>
        public void TapScene(int x, int y)
        {
            var b = Screen.BoundsOf(Main.All<GameMainCanvasView>().Single());
            var at = InScene(x, y);
            Device.Tap(b.Left + at.X, b.Top + at.Y);
        }

        /// <summary>The main page's button frames whose press runs the command, the shown one first.</summary>
        public Frame[] Buttons(ICommand pressed) => Main.All<Frame>()
            .Where(f => f.GestureRecognizers.OfType<GamePressedGestureRecognizer>().Any(g => g.Command == pressed))
            .OrderBy(f => !f.IsVisible).ToArray();

        public void Press(ICommand pressed) => Tap(Buttons(pressed)[0]);

        public GameItemCanvasView Slot(int index) => Main.All<GameItemCanvasView>().ElementAt(index);

        public void Dispose() => storage.Dispose();
    }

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

// Stand-in for Mono.Android's Android.Views: a view with its place on the screen in pixels, its
// Touch event (Handled is true unless a handler clears it, as in Xamarin.Android), motion events
// and the gesture detector.
using System;
using Android.Content;

namespace Android.Views
{
    public enum MotionEventActions
    {
        Down = 0,
        Up = 1,
        Move = 2,
        Cancel = 3,
        PointerDown = 5,
        PointerUp = 6
    }

    /// <summary>The event of the fingers on a view, in the coordinates of that view.</summary>
    public class MotionEvent : Java.Lang.Object
    {
        readonly (int Id, float X, float Y)[] pointers;

        public MotionEvent(MotionEventActions action, float x, float y, int pointerId = 0)
            : this(action, 0, (pointerId, x, y))
        {
        }

        /// <summary>Several fingers; actionIndex is the one that a PointerDown or PointerUp is about.</summary>
        public MotionEvent(MotionEventActions action, int actionIndex, params (int Id, float X, float Y)[] pointers)
        {
            Action = action;
            ActionIndex = actionIndex;
            this.pointers = pointers;
        }

        public MotionEventActions Action { get; }
        public MotionEventActions ActionMasked => Action;
        public int ActionIndex { get; }
        public int PointerCount => pointers.Length;
        public int GetPointerId(int pointerIndex) => pointers[pointerIndex].Id;
        public float GetX() => pointers[0].X;
        public float GetY() => pointers[0].Y;
        public float GetX(int pointerIndex) => pointers[pointerIndex].X;
        public float GetY(int pointerIndex) => pointers[pointerIndex].Y;
    }

    public class View : Java.Lang.Object
    {
        public View(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        /// <summary>Where the view stands on the screen, in pixels; the platform keeps it.</summary>
        public Func<(int Left, int Top, int Width, int Height)> ScreenBounds { get; set; } = () => (0, 0, 0, 0);

        public int Width => ScreenBounds().Width;

        public int Height => ScreenBounds().Height;

        public event EventHandler<TouchEventArgs> Touch;

        public void GetLocationOnScreen(int[] location)
        {
            var bounds = ScreenBounds();
            location[0] = bounds.Left;
            location[1] = bounds.Top;
        }

        public virtual bool OnTouchEvent(MotionEvent e) => false;

        /// <summary>Delivers a touch as Android does: the Touch listeners first, then OnTouchEvent.</summary>
        public bool DispatchTouchEvent(MotionEvent e)
        {
            if (Touch != null)
            {
                var args = new TouchEventArgs(true, e);
                Touch(this, args);
                if (args.Handled)
                {
                    return true;
                }
            }
            return OnTouchEvent(e);
        }

        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e)
            {
                Handled = handled;
                Event = e;
            }

            public bool Handled { get; set; }

            public MotionEvent Event { get; }
        }
    }

    public class GestureDetector : Java.Lang.Object
    {
        readonly IOnGestureListener listener;

        public GestureDetector(Context context, IOnGestureListener listener)
        {
            this.listener = listener;
        }

        public bool OnTouchEvent(MotionEvent e)
        {
            switch (e.Action)
            {
                case MotionEventActions.Down:
                    return listener.OnDown(e);
                case MotionEventActions.Up:
                    return listener.OnSingleTapUp(e);
            }
            return false;
        }

        public interface IOnGestureListener
        {
            bool OnDown(MotionEvent e);
            bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY);
            void OnLongPress(MotionEvent e);
            bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY);
            void OnShowPress(MotionEvent e);
            bool OnSingleTapUp(MotionEvent e);
        }
    }
}

namespace Android.Gms.Ads
{
    // Stand-in for Google Play Services Ads: the banner loads nothing from any network; it records
    // each request, and the device shows the banner as that record.
    public class AdSize : Java.Lang.Object
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest : Java.Lang.Object
    {
        public string[] TestDevices { get; private set; }

        public class Builder : Java.Lang.Object
        {
            readonly System.Collections.Generic.List<string> testDevices = new System.Collections.Generic.List<string>();

            public Builder AddTestDevice(string deviceId)
            {
                testDevices.Add(deviceId);
                return this;
            }

            public AdRequest Build() => new AdRequest { TestDevices = testDevices.ToArray() };
        }
    }

    public class AdView : Android.Views.View
    {
        public AdView(Context context) : base(context)
        {
        }

        public AdSize AdSize { get; set; }

        public string AdUnitId { get; set; }

        /// <summary>Every request loaded, oldest first.</summary>
        public System.Collections.Generic.List<AdRequest> Requests { get; } = new System.Collections.Generic.List<AdRequest>();

        public void LoadAd(AdRequest request) => Requests.Add(request);
    }
}

/*
 * Turns Android gesture callbacks into taps for a GameCanvasView. Each touch-down forwards its
 * position, in the view's raw pixel coordinates, to OnPointAndClick, and every other gesture is
 * ignored.
 */
using Android.Views;
using Xamarin.Forms;

using EscapeGameFrameWork2.CustomControl;

namespace FenteBex.Droid
{
    class GameCanvasViewTouchListener : Java.Lang.Object, GestureDetector.IOnGestureListener
    {
        /// <summary>
        /// Set by the renderer; while null, touch-downs are dropped.
        /// </summary>
        public GameCanvasView MainView { get; set; }

        public bool OnDown(MotionEvent e)
        {
            MainView?.OnPointAndClick(
                new Point(
                            e.GetX(),
                            e.GetY()
                         )
            );
            // Returning true from OnDown keeps the GestureDetector tracking the rest of the
            // gesture.
            return true;
        }

        public bool OnFling(
            MotionEvent e1,
            MotionEvent e2,
            float velocityX,
            float velocityY
        )
        {
            return true;
        }

        public void OnLongPress(MotionEvent e)
        {
        }

        public bool OnScroll(
            MotionEvent e1,
            MotionEvent e2,
            float distanceX,
            float distanceY
        )
        {
            return true;
        }

        public void OnShowPress(MotionEvent e)
        {
        }

        public bool OnSingleTapUp(MotionEvent e)
        {
            return true;
        }
    }
}

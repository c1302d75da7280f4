/*
 * Renders GameMainCanvasView with SkiaSharp and sends its touches through a GestureDetector, whose
 * listener reports touch-downs to the current element.
 */
using Android.Content;
using Android.Views;

using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

using EscapeGameFrameWork2.CustomControl;
using SkiaSharp.Views.Forms;

[assembly: ExportRenderer(typeof(GameMainCanvasView), typeof(FenteBex.Droid.GameMainCanvasViewRenderer))]
namespace FenteBex.Droid
{
    public class GameMainCanvasViewRenderer : SKCanvasViewRenderer
    {
        private readonly GameCanvasViewTouchListener listener;
        private readonly GestureDetector detector;

        public GameMainCanvasViewRenderer() 
        : base()
        {
            listener = new GameCanvasViewTouchListener();
            detector = new GestureDetector(Context, listener);

            // Every touch is routed through the overridden OnTouchEvent, which feeds the detector.
            Touch += (s, e) => { OnTouchEvent(e.Event); };
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            detector.OnTouchEvent(e);
            return false;
        }

        protected override void OnElementChanged(ElementChangedEventArgs<SkiaSharp.Views.Forms.SKCanvasView> e)
        {            
            base.OnElementChanged(e);

            // Updated on each element change; an element that is not a GameCanvasView leaves the
            // listener with null, so touches are dropped.
            listener.MainView = Element as GameCanvasView;
        }
    }
}

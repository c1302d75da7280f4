/*
 * Replaces the renderer for every Xamarin.Forms Frame so that GamePressedGestureRecognizer and
 * GameReleasedGestureRecognizer commands run on raw touch-down and touch-up. OnElementChanged
 * subscribes the touch handler once, when a Frame is first attached and carries at least one of
 * those recognizers. Control_Touch then looks the recognizers up again on each event and executes
 * their commands with their parameters. Frames without them keep the stock behaviour.
 */
using System;
using System.Linq;

using Android.Content;
using Android.Views;

using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

using EscapeGameFrameWork2.CustomControl;

[assembly: ExportRenderer(typeof(Frame), typeof(FenteBex.Droid.GameFrameRenderer))]
namespace FenteBex.Droid
{
    public class GameFrameRenderer : FrameRenderer
    {
        public GameFrameRenderer(Context context)
        : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Frame> e)
        {
            base.OnElementChanged(e);
            
            // Only the first attach subscribes; an element swap returns here, so the handler is
            // not added twice.
            if (e.OldElement != null)
            {
                return;
            }

            if (!e.NewElement.GestureRecognizers.Any())
            {
                return;
            }

            // The type test is exact, so subclasses of the two recognizers do not cause a
            // subscription.
            if (e.NewElement.GestureRecognizers.Any(
                                                        x => x.GetType() == typeof(GamePressedGestureRecognizer)
                                                     || x.GetType() == typeof(GameReleasedGestureRecognizer)
                                                   )
               )
            {
                Touch += Control_Touch;
            }
        }

        private void Control_Touch(
                                    object sender,
                                    global::Android.Views.View.TouchEventArgs e
                                  )
        {
            var action = e.Event.Action;
            switch (action)
            {
                // A down runs every pressed recognizer's command in list order; recognizers with
                // no command are skipped.
                case MotionEventActions.Down:
                    foreach (var recognizer
                                in Element.GestureRecognizers
                                          .Where(x => x.GetType() == typeof(GamePressedGestureRecognizer))
                            )
                    {
                        var typedRecognizer = recognizer as GamePressedGestureRecognizer;
                        if ((typedRecognizer != null)
                         && (typedRecognizer.Command != null))
                        {
                            // The recognizers are read from Element at event time, so ones added
                            // after attach still run once the handler is subscribed.
                            typedRecognizer.Command.Execute(typedRecognizer.CommandParameter);
                        }
                    }
                    break;
                // Up runs the released commands; Move, Cancel and the other actions run none.
                case MotionEventActions.Up:
                    foreach (var recognizer
                             in Element.GestureRecognizers
                             .Where(x => x.GetType() == typeof(GameReleasedGestureRecognizer))
                            )
                    {
                        var typedRecognizer = recognizer as GameReleasedGestureRecognizer;
                        if ((typedRecognizer != null)
                         && (typedRecognizer.Command != null))
                        {
                            typedRecognizer.Command.Execute(typedRecognizer.CommandParameter);
                        }
                    }
                    break;
            }

            if (action == MotionEventActions.Down)
            {
                // The view's own processing gets the down too; the down is consumed so that
                // Android sends this view the rest of the touch.
                OnTouchEvent(e.Event);
            }
            // The other events go on to the normal touch processing.
            e.Handled = action == MotionEventActions.Down;
        }
    }
}

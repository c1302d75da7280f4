/*
 * Renders GameItemCanvasView through SkiaSharp's canvas renderer and adds pressed and released
 * commands to it. On first attach it subscribes a touch handler when the view holds a
 * GamePressedGestureRecognizer or GameReleasedGestureRecognizer. Each down then executes the
 * pressed commands and each up the released ones, passing every recognizer's CommandParameter. The
 * down is also given to the canvas view's own touch processing and consumed, while other actions
 * are left unhandled.
 */
using System;
using System.Linq;


using Android.Content;
using Android.Views;

using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

using EscapeGameFrameWork2.CustomControl;
using SkiaSharp.Views.Forms;

[assembly: ExportRenderer(typeof(GameItemCanvasView), typeof(FenteBex.Droid.GameItemCanvasViewRenderer))]
namespace FenteBex.Droid
{
    public class GameItemCanvasViewRenderer : SKCanvasViewRenderer
    {
        public GameItemCanvasViewRenderer()
        : base()
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<SkiaSharp.Views.Forms.SKCanvasView> e)
        {
            base.OnElementChanged(e);

            // A renderer reused for a new element keeps its earlier subscription, so only a fresh
            // attach subscribes.
            if (e.OldElement != null)
            {
                return;
            }

            if (!e.NewElement.GestureRecognizers.Any())
            {
                return;
            }

            // Matching uses GetType equality, so derived recognizer types are not counted.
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
                // For a down, commands run in the order the recognizers were added; a null command
                // is passed over.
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
                            // Recognizers are listed from Element at each event, so any added
                            // later still fire.
                            typedRecognizer.Command.Execute(typedRecognizer.CommandParameter);
                        }
                    }
                    break;
                // For an up the released commands run; any other action runs none and only sets
                // Handled to false below.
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

using System.Linq;
using Xamarin.Forms.Platform.Android;
using LibTouchEffect = EscapeGameFrameWork2.CustomControl.GameTouchEffect;

namespace FenteBex.Droid
{
	public partial class GameTouchEffect
	{
		protected override void OnAttached()
		{
			// The native view: the control, else the container (a layout has no control).
			view = Control == null ? Container : Control;

			// The framework's effect on the element carries the TouchAction handler and Capture.
			libTouchEffect = (LibTouchEffect)Element.Effects.FirstOrDefault(e => e is LibTouchEffect);

			if (libTouchEffect != null && view != null)
			{
				viewDictionary.Add(view, this);
				formsElement = Element;
				fromPixels = view.Context.FromPixels;
				view.Touch += OnTouch;
			}
		}
	}
}

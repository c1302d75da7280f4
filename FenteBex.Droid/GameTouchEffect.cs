/*
 * Turns raw multi-touch events on an Android view into pressed, moved, released, cancelled,
 * entered and exited events for the shared GameTouchEffect's OnTouchAction. Two static maps tie
 * all instances together: viewDictionary lists every view with an effect attached, and
 * idToEffectDictionary holds, per finger id, the effect that owns that finger. Positions are kept
 * in screen pixels so a finger can be followed across views, then turned back into the target
 * view's local coordinates in FireEvent. Without Capture, moves and releases go to whichever
 * registered view is under the finger.
 */
using System;
using System.Collections.Generic;
using Android.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using EscapeGameFrameWork2.Event;
using LibTouchEffect = EscapeGameFrameWork2.CustomControl.GameTouchEffect;
using View = Android.Views.View;

[assembly: ResolutionGroupName("XamarinDocs")]
[assembly: ExportEffect(typeof(FenteBex.Droid.GameTouchEffect), "TouchEffect")]
namespace FenteBex.Droid
{
	public partial class GameTouchEffect : PlatformEffect
    {
        /// <summary>
        /// Shared by all instances; keys are the Android views the effect is attached to.
        /// </summary>
        static Dictionary<View, GameTouchEffect> viewDictionary = new Dictionary<View, GameTouchEffect>();
        
		/// <summary>
		/// Per pointer id, the effect owning that finger, or null once the finger is over no
		/// registered view.
		/// </summary>
		static Dictionary<int, GameTouchEffect> idToEffectDictionary = new Dictionary<int, GameTouchEffect>();
        
		View view;
        
		Element formsElement;
        
		LibTouchEffect libTouchEffect;
        
		/// <summary>
		/// Scratch buffer for GetLocationOnScreen, overwritten by each call, so it is read straight
		/// after.
		/// </summary>
		int[] twoIntArray = new int[2];
        
		/// <summary>
		/// Copied from the library effect at each press; when true, moves and releases stay with
		/// this effect whatever view the finger is over.
		/// </summary>
		bool capture;
        
		Func<double, double> fromPixels;

		protected override void OnDetached()
		{
			// Only a registered view is removed and unsubscribed; a second detach does nothing.
			if (viewDictionary.ContainsKey(view))
			{
				viewDictionary.Remove(view);
				view.Touch -= OnTouch;
			}
		}

		void OnTouch(object sender, global::Android.Views.View.TouchEventArgs args)
		{
			View senderView = sender as global::Android.Views.View;
			MotionEvent motionEvent = args.Event;

			// Get the pointer index
			int pointerIndex = motionEvent.ActionIndex;

			// Get the id that identifies a finger over the course of its progress
			int id = motionEvent.GetPointerId(pointerIndex);

			senderView.GetLocationOnScreen(twoIntArray);
			// Example: a view at screen (100, 50) touched at local (30, 20) gives fingerLocation
			// (130, 70).
			Point fingerLocation = new Point(twoIntArray[0] + motionEvent.GetX(pointerIndex), twoIntArray[1] + motionEvent.GetY(pointerIndex));

			switch (args.Event.ActionMasked)
			{
				case MotionEventActions.Down:
				case MotionEventActions.PointerDown:	//< マルチタッチ
					FireEvent(this, id, GameTouchActionType.Pressed, fingerLocation, true);

					// Save the finger details and capture the finger 
					idToEffectDictionary.Add(id, this);
					capture = libTouchEffect.Capture;
					break;

				case MotionEventActions.Move:

					// Multiple Move events are bundled, so handle them in a loop
					for (pointerIndex = 0; pointerIndex < motionEvent.PointerCount; pointerIndex++)
					{
						id = motionEvent.GetPointerId(pointerIndex);
						senderView.GetLocationOnScreen(twoIntArray);
						fingerLocation = new Point(twoIntArray[0] + motionEvent.GetX(pointerIndex), twoIntArray[1] + motionEvent.GetY(pointerIndex));

						if (capture)
						{
							FireEvent(this, id, GameTouchActionType.Moved, fingerLocation, true);
						}
						else
						{
							// May move ownership of this finger to another view first, so the
							// Moved event below reaches the new owner.
							CheckForBoundaryHop(id, fingerLocation);

							if (idToEffectDictionary[id] != null)
							{
								FireEvent(idToEffectDictionary[id], id, GameTouchActionType.Moved, fingerLocation, true);
							}
						}
					}
					break;

				case MotionEventActions.Up:
				case MotionEventActions.PointerUp:	//< マルチタッチ

					if (capture)
					{
						FireEvent(this, id, GameTouchActionType.Released, fingerLocation, false);
					}
					else
					{
						CheckForBoundaryHop(id, fingerLocation);

						if (idToEffectDictionary[id] != null)
						{
							FireEvent(idToEffectDictionary[id], id, GameTouchActionType.Released, fingerLocation, false);
						}
					}


					// Release the finger
					idToEffectDictionary.Remove(id);
					break;

				case MotionEventActions.Cancel:

					// A cancel ends the whole gesture, so every finger in it is cancelled
					for (pointerIndex = 0; pointerIndex < motionEvent.PointerCount; pointerIndex++)
					{
						id = motionEvent.GetPointerId(pointerIndex);
						senderView.GetLocationOnScreen(twoIntArray);
						fingerLocation = new Point(twoIntArray[0] + motionEvent.GetX(pointerIndex), twoIntArray[1] + motionEvent.GetY(pointerIndex));

						if (capture)
						{
							FireEvent(this, id, GameTouchActionType.Cancelled, fingerLocation, false);
						}
						else if (idToEffectDictionary[id] != null)
						{
							FireEvent(idToEffectDictionary[id], id, GameTouchActionType.Cancelled, fingerLocation, false);
						}

						// Release the finger
						idToEffectDictionary.Remove(id);
					}
					break;
			}
		}

		/// <summary>
		/// Finds the registered view under the pointer; where views overlap, the last one
		/// enumerated wins. If the owner changed, the old owner gets Exited and the new one
		/// Entered, e.g. a finger sliding from A to B fires Exited on A, Entered on B, and later
		/// events go to B.
		/// </summary>
		void CheckForBoundaryHop(int id, Point pointerLocation)
		{
			GameTouchEffect touchEffectHit = null;

			foreach (View view in viewDictionary.Keys)
			{
				try
				{
					view.GetLocationOnScreen(twoIntArray);
				}
				catch
				{
					// A view whose screen location cannot be read is skipped.
					continue;
				}

				Rectangle viewRect = new Rectangle(twoIntArray[0], twoIntArray[1], view.Width, view.Height);

				if (viewRect.Contains(pointerLocation))
				{
					touchEffectHit = viewDictionary[view];
				}
			}

			if (touchEffectHit != idToEffectDictionary[id])
			{
				if (idToEffectDictionary[id] != null)
				{
					FireEvent(idToEffectDictionary[id], id, GameTouchActionType.Exited, pointerLocation, true);
				}

                if (touchEffectHit != null)
				{
					FireEvent(touchEffectHit, id, GameTouchActionType.Entered, pointerLocation, true);
				}

				idToEffectDictionary[id] = touchEffectHit;
			}
		}

		void FireEvent(GameTouchEffect touchEffect, int id, GameTouchActionType actionType, Point pointerLocation, bool isInContact)
		{
			// Get the method to call for firing events
			Action<Element, GameTouchActionEventArgs> onTouchAction = touchEffect.libTouchEffect.OnTouchAction;

			// Get the location of the pointer within the view
			touchEffect.view.GetLocationOnScreen(twoIntArray);
			double x = pointerLocation.X - twoIntArray[0];
			double y = pointerLocation.Y - twoIntArray[1];
			// Example: pointer at screen (500, 300) and target view at (100, 50) give local pixels
			// (400, 250), which fromPixels then scales; this instance's fromPixels is used even
			// when the target is another effect.
			Point point = new Point(fromPixels(x), fromPixels(y));

			// Call the method
			onTouchAction(touchEffect.formsElement, new GameTouchActionEventArgs(id, actionType, point, isInContact));
		}
	}
}

// Part of the Xamarin.Forms.Platform.Android stand-in: the phone's screen. It lays the app's
// pages out, gives each element its renderer and platform effects, delivers touches as Android
// does (renderer Touch handlers and effects first, then the view's default behaviour) and keeps
// the alerts, action sheets and picker lists that are open.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.Views;
using Xamarin.Forms.Internals;
using AView = Android.Views.View;

namespace Xamarin.Forms.Platform.Android
{
    public class Screen
    {
        public static int WidthPixels { get; set; } = 1280;
        public static int HeightPixels { get; set; } = 720;

        const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        readonly Context context;
        readonly Dictionary<VisualElement, IVisualElementRenderer> renderers = new Dictionary<VisualElement, IVisualElementRenderer>();
        static Screen current;
        AView touchTarget;
        (ScrollView View, int DownY, double StartY, bool Scrolling) scroll;
        (VisualElement Element, long Time) lastTap;

        public Application App { get; }

        /// <summary>Open alerts (AlertArguments), action sheets (ActionSheetArguments) and picker lists (Picker), newest last.</summary>
        public List<object> Sheets { get; } = new List<object>();

        public Screen(Context context, Application app)
        {
            this.context = context;
            App = app;
            if (current != null)
            {
                MessagingCenter.Unsubscribe<Page, AlertArguments>(current, "Xamarin.SendAlert");
                MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(current, "Xamarin.ShowActionSheet");
            }
            current = this;
            MessagingCenter.Subscribe<Page, AlertArguments>(this, "Xamarin.SendAlert", (page, args) => Sheets.Add(args));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, "Xamarin.ShowActionSheet", (page, args) => Sheets.Add(args));
            app.ModalPushed += (s, e) =>
            {
                var stack = Modals;
                Call(stack.Count > 1 ? stack[stack.Count - 2] : app.MainPage, "SendDisappearing");
                Call(e.Modal, "SendAppearing");
                Sync();
            };
            app.ModalPopped += (s, e) =>
            {
                Call(e.Modal, "SendDisappearing");
                Call(Top, "SendAppearing");
                Sync();
            };
        }

        public IReadOnlyList<Page> Modals => App.MainPage.Navigation.ModalStack;

        public Page Top => Modals.Count > 0 ? Modals[Modals.Count - 1] : App.MainPage;

        public void Start()
        {
            Call(App, "SendStart");
            Call(App.MainPage, "SendAppearing");
            Sync();
        }

        public void Sleep() => Call(App, "SendSleep");

        public void Resume() => Call(App, "SendResume");

        static object Call(object target, string method, params object[] args) =>
            target.GetType().GetMethods(All).First(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(target, args);

        /// <summary>Runs the main-thread queue, gives new elements renderers and effects, and lays the pages out.</summary>
        public void Sync()
        {
            DeviceClock.Pump();
            foreach (Page page in new[] { App.MainPage }.Concat(Modals))
            {
                Attach(page);
                page.Layout(new Rectangle(0, 0, WidthPixels / Context.Density, HeightPixels / Context.Density));
            }
            DeviceClock.Pump();
        }

        void Attach(Element element)
        {
            if (element is VisualElement visual && !renderers.ContainsKey(visual))
            {
                typeof(VisualElement).GetProperty("IsPlatformEnabled", All).SetValue(visual, true);
                Type type = Registrar.Registered.GetHandlerTypeForObject(visual) ?? typeof(DefaultRenderer);
                var renderer = (IVisualElementRenderer)(type.GetConstructor(new[] { typeof(Context) }) != null
                    ? Activator.CreateInstance(type, context) : Activator.CreateInstance(type));
                renderer.View.ScreenBounds = () => BoundsOf(visual);
                renderers[visual] = renderer;
                renderer.SetElement(visual);
                // Effects are attached only when the element first gets its renderer here, and
                // OnDetached is never sent. Xamarin.Forms also attaches effects added later and
                // detaches removed ones.
                foreach (RoutingEffect routing in visual.Effects.OfType<RoutingEffect>())
                {
                    if (typeof(RoutingEffect).GetField("Inner", All).GetValue(routing) is PlatformEffect effect)
                    {
                        typeof(Effect).GetProperty("Element", All).SetValue(effect, visual);
                        Call(effect, "SetContainer", renderer.View);
                        Call(effect, "SetControl", renderer.Control);
                        Call(effect, "SendAttached");
                    }
                }
            }
            foreach (Element child in ((IElementController)element).LogicalChildren.ToList())
            {
                Attach(child);
            }
        }

        public IVisualElementRenderer RendererOf(VisualElement element) => renderers.TryGetValue(element, out var r) ? r : null;

        /// <summary>The element's place on the screen in pixels.</summary>
        public (int Left, int Top, int Width, int Height) BoundsOf(VisualElement element)
        {
            // TranslationX/Y, Scale, Rotation and AnchorX/Y are not applied here. This affects
            // bounds and hit tests, whereas Android draws and touches views where those transforms
            // put them.
            double x = element.X, y = element.Y;
            for (Element parent = element.Parent; parent is VisualElement pv; parent = parent.Parent)
            {
                x += pv.X - (pv is ScrollView sv ? sv.ScrollX : 0);
                y += pv.Y - (pv is ScrollView sv2 ? sv2.ScrollY : 0);
            }
            double d = Context.Density;
            return ((int)Math.Round(x * d), (int)Math.Round(y * d), (int)Math.Round(element.Width * d), (int)Math.Round(element.Height * d));
        }

        /// <summary>The shown elements of the top page under the point, the deepest first.</summary>
        public List<VisualElement> HitTest(int x, int y)
        {
            var chain = new List<VisualElement>();
            Find(Top, x, y, chain);
            chain.Reverse();
            return chain;
        }

        bool Find(VisualElement element, int x, int y, List<VisualElement> chain)
        {
            var b = BoundsOf(element);
            if (!element.IsVisible || x < b.Left || y < b.Top || x >= b.Left + b.Width || y >= b.Top + b.Height)
            {
                return false;
            }
            chain.Add(element);
            foreach (var child in ((IElementController)element).LogicalChildren.OfType<VisualElement>().Reverse())
            {
                if (!child.InputTransparent && Find(child, x, y, chain))
                {
                    break;
                }
            }
            return true;
        }

        /// <summary>Whether the view's own processing takes a down; of the gesture recognizers, Xamarin.Forms serves only its own.</summary>
        static bool HasDefaultBehaviour(VisualElement element) =>
            element is Button || element is Switch || element is Slider || element is Stepper || element is Picker || element is View v && v.GestureRecognizers.OfType<GestureRecognizer>().Any();

        /// <summary>
        /// One finger event at a screen point. A down goes to the deepest view, then up through the
        /// parents while none handles it; the view that handled the down gets the moves and the up.
        /// </summary>
        public void Touch(MotionEventActions action, int x, int y)
        {
            Sync();
            if (action == MotionEventActions.Down)
            {
                touchTarget = null;
                var under = HitTest(x, y);
                var scrollView = under.OfType<ScrollView>().FirstOrDefault();
                scroll = (scrollView, y, scrollView?.ScrollY ?? 0, false);
                foreach (VisualElement element in under)
                {
                    AView view = renderers[element].View;
                    if (Deliver(view, action, x, y) || HasDefaultBehaviour(element))
                    {
                        touchTarget = view;
                        break;
                    }
                }
            }
            else if (scroll.View != null && (scroll.Scrolling || action == MotionEventActions.Move && Math.Abs(y - scroll.DownY) > 16))
            {
                // A scroll view takes over a move past the touch slop: the view that had the
                // down is cancelled and the content follows the finger.
                if (!scroll.Scrolling && touchTarget != null)
                {
                    Deliver(touchTarget, MotionEventActions.Cancel, x, y);
                }
                touchTarget = null;
                scroll.Scrolling = action != MotionEventActions.Up;
                double max = Math.Max(0, scroll.View.ContentSize.Height - scroll.View.Height);
                // The slop is a fixed 16 pixels here, where Android uses the device's scaled touch
                // slop. The offset is the finger's movement converted to units. For example,
                // StartY 100, DownY 500 and y 300 at density 2 give 100 + 200 / 2 = 200, limited
                // to between 0 and the content height minus the view height.
                scroll.View.SetScrolledPosition(0, Math.Max(0, Math.Min(max, scroll.StartY - (y - scroll.DownY) / Context.Density)));
            }
            else if (touchTarget != null)
            {
                Deliver(touchTarget, action, x, y);
                if (action == MotionEventActions.Up)
                {
                    var element = renderers.First(r => r.Value.View == touchTarget).Key;
                    touchTarget = null;
                    var b = BoundsOf(element);
                    if (x >= b.Left && y >= b.Top && x < b.Left + b.Width && y < b.Top + b.Height)
                    {
                        DefaultBehaviour(element, x);
                    }
                }
            }
            Sync();
        }

        static bool Deliver(AView view, MotionEventActions action, int x, int y)
        {
            int[] at = new int[2];
            view.GetLocationOnScreen(at);
            return view.DispatchTouchEvent(new MotionEvent(action, x - at[0], y - at[1]));
        }

        void DefaultBehaviour(VisualElement element, int x)
        {
            switch (element)
            {
                case Button button when button.IsEnabled:
                    ((IButtonController)button).SendClicked();
                    return;
                case Switch toggle when toggle.IsEnabled:
                    toggle.IsToggled = !toggle.IsToggled;
                    return;
                case Slider slider when slider.IsEnabled:
                    var b = BoundsOf(slider);
                    slider.Value = slider.Minimum + (slider.Maximum - slider.Minimum) * Math.Max(0, Math.Min(1, (x - b.Left) / (double)b.Width));
                    return;
                case Stepper stepper when stepper.IsEnabled:
                    var s = BoundsOf(stepper);
                    stepper.Value = Math.Max(stepper.Minimum, Math.Min(stepper.Maximum, stepper.Value + (x < s.Left + s.Width / 2 ? -stepper.Increment : stepper.Increment)));
                    return;
                case Picker picker when picker.IsEnabled:
                    // The picker takes the focus while its list is open, as on Android.
                    ((IVisualElementController)picker).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
                    Sheets.Add(picker);
                    return;
            }
            if (element is View view)
            {
                // A second tap within 300 ms of the first on the same view fires only the two-tap
                // recognizers; a third tap starts over.
                bool isDouble = lastTap.Element == element && DeviceClock.Now - lastTap.Time <= 300;
                lastTap = isDouble ? (null, 0) : (element, DeviceClock.Now);
                foreach (var tap in view.GestureRecognizers.OfType<TapGestureRecognizer>().Where(t => t.NumberOfTapsRequired == (isDouble ? 2 : 1)).ToList())
                {
                    Call(tap, "SendTapped", view);
                }
            }
        }

        /// <summary>Presses the button TEXT of the newest alert, action sheet, picker list or dialog.</summary>
        public void Choose(string text)
        {
            var dialog = global::Android.App.AlertDialog.Showing.LastOrDefault();
            object sheet = Sheets.LastOrDefault();
            // An open sheet is answered ahead of any dialog, whichever appeared last, since the
            // two lists keep no common order.
            if (dialog != null && (sheet == null))
            {
                dialog.Press(text);
            }
            else
            {
                Sheets.Remove(sheet);
                switch (sheet)
                {
                    case AlertArguments alert:
                        alert.SetResult(text == alert.Accept);
                        break;
                    case ActionSheetArguments actionSheet:
                        actionSheet.SetResult(text);
                        break;
                    case Picker picker:
                        picker.SelectedIndex = picker.Items.Select(i => i.Trim()).ToList().IndexOf(text.Trim());
                        ((IVisualElementController)picker).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
                        break;
                }
            }
            Sync();
        }

        /// <summary>The back key: pops the top modal page.</summary>
        public void Back()
        {
            if (Modals.Count > 0)
            {
                App.MainPage.Navigation.PopModalAsync();
            }
            Sync();
        }
    }
}

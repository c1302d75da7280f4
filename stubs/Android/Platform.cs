// Stand-in for Xamarin.Forms.Platform.Android and SkiaSharp's Android renderer: Forms.Init sets
// the platform services (timers on the device clock, a main-thread queue, named font sizes,
// native sizes for layout) and registers the assemblies' Dependency, ExportRenderer and
// ExportEffect attributes; LoadApplication lays the app's pages out on the screen, gives every
// element its renderer and its platform effects, answers alerts and action sheets through the
// device's dialogs, and sends the app's start, sleep and resume.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;
using AView = Android.Views.View;

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target)
        {
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; }

        public TElement NewElement { get; }
    }

    public interface IVisualElementRenderer
    {
        VisualElement Element { get; }
        AView View { get; }
        AView Control { get; }
        void SetElement(VisualElement element);
    }

    public abstract class VisualElementRenderer<TElement> : AView, IVisualElementRenderer where TElement : VisualElement
    {
        protected VisualElementRenderer(Context context) : base(context)
        {
        }

        public TElement Element { get; private set; }

        public AView Control { get; private set; }

        VisualElement IVisualElementRenderer.Element => Element;

        AView IVisualElementRenderer.View => this;

        public void SetElement(VisualElement element)
        {
            TElement old = Element;
            Element = (TElement)element;
            OnElementChanged(new ElementChangedEventArgs<TElement>(old, Element));
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e)
        {
        }

        protected void SetNativeControl(AView control)
        {
            control.ScreenBounds = () => ScreenBounds();
            Control = control;
        }
    }

    public class ViewRenderer : VisualElementRenderer<View>
    {
        public ViewRenderer(Context context) : base(context)
        {
        }
    }

    public class FrameRenderer : VisualElementRenderer<Frame>
    {
        public FrameRenderer(Context context) : base(context)
        {
        }
    }

    /// <summary>The renderer of elements that register none.</summary>
    public class DefaultRenderer : VisualElementRenderer<VisualElement>
    {
        public DefaultRenderer(Context context) : base(context)
        {
        }
    }

    public abstract class PlatformEffect : PlatformEffect<AView, AView>
    {
    }

    public static class ContextExtensions
    {
        public static double FromPixels(this Context context, double pixels) => pixels / Context.Density;
    }

    public static class Forms
    {
        public static Context Context { get; private set; }

        public static void Init(Context activity, Bundle bundle)
        {
            Context = activity;
            Device.PlatformServices = new AndroidPlatformServices();
            Device.Info = new AndroidDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
            SkiaSharp.Views.Forms.SKCanvasView.PixelDensity = global::Android.Content.Context.Density;
        }
    }

    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        public static int TabLayoutResource { get; set; }

        public static int ToolbarResource { get; set; }

        /// <summary>The screen the app shows: its pages, renderers and open dialogs.</summary>
        public Screen Screen { get; private set; }

        protected void LoadApplication(Application application)
        {
            Screen = new Screen(this, application);
            Screen.Start();
        }
    }

    /// <summary>The device clock: timers fire when device time passes, and the main-thread queue.</summary>
    public static class DeviceClock
    {
        static readonly List<(long Due, long Seq, Action Action)> timers = new List<(long, long, Action)>();
        static readonly Queue<Action> mainThread = new Queue<Action>();
        static long seq;

        public static long Now { get; private set; }

        public static void Schedule(TimeSpan delay, Action action) => timers.Add((Now + (long)delay.TotalMilliseconds, seq++, action));

        public static void Post(Action action) => mainThread.Enqueue(action);

        /// <summary>Runs what the main thread has queued.</summary>
        public static void Pump()
        {
            while (mainThread.Count > 0)
            {
                mainThread.Dequeue()();
            }
        }

        /// <summary>Lets ms milliseconds pass, running each timer when it falls due.</summary>
        public static void Advance(long ms)
        {
            long end = Now + ms;
            Pump();
            while (true)
            {
                var due = timers.Where(t => t.Due <= end).OrderBy(t => t.Due).ThenBy(t => t.Seq).ToList();
                if (due.Count == 0)
                {
                    break;
                }
                timers.Remove(due[0]);
                Now = Math.Max(Now, due[0].Due);
                due[0].Action();
                Pump();
            }
            Now = end;
        }

        /// <summary>Forgets every timer and queued action and sets the clock back, for a new start.</summary>
        public static void Reset()
        {
            timers.Clear();
            mainThread.Clear();
            Now = 0;
        }
    }

    class AndroidDeviceInfo : DeviceInfo
    {
        public override Size PixelScreenSize => new Size(Screen.WidthPixels, Screen.HeightPixels);

        public override Size ScaledScreenSize => new Size(Screen.WidthPixels / ScalingFactor, Screen.HeightPixels / ScalingFactor);

        public override double ScalingFactor => Context.Density;
    }

    class SystemResourcesProvider : ISystemResourcesProvider
    {
        /// <summary>
        /// This stub returns an empty dictionary. Xamarin.Forms on Android fills the system
        /// resources with the Device.Styles entries, such as TitleStyle and BodyStyle.
        /// </summary>
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    class AndroidTicker : Ticker
    {
        bool enabled;

        protected override void EnableTimer()
        {
            enabled = true;
            DeviceClock.Schedule(TimeSpan.FromMilliseconds(16), Tick);
        }

        void Tick()
        {
            if (enabled)
            {
                SendSignals();
                DeviceClock.Schedule(TimeSpan.FromMilliseconds(16), Tick);
            }
        }

        protected override void DisableTimer() => enabled = false;
    }

    class AndroidPlatformServices : IPlatformServices
    {
        /// <summary>
        /// This is a fixed false here. On Android, the value is true when the caller is not on the
        /// main thread.
        /// </summary>
        public bool IsInvokeRequired => false;

        public string RuntimePlatform => Device.Android;

        /// <summary>
        /// Always Light here. On Android, the value follows the device's night-mode setting.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => DeviceClock.Post(action);

        public Ticker CreateTicker() => new AndroidTicker();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
            {
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));
            }
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                case NamedSize.Title: return 24;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        /// <summary>
        /// Xamarin.Forms on Android downloads the address; this stub always throws, so every image
        /// or stream loaded from a URI fails.
        /// </summary>
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException("The device has no network.");

        /// <summary>
        /// This stub throws, while Xamarin.Forms on Android returns the app's isolated store.
        /// </summary>
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

        /// <summary>
        /// Every address is recorded whatever its scheme. Android sends an ACTION_VIEW intent, and
        /// that intent fails when no app handles the scheme; this stub bypasses
        /// Context.StartActivity and its checks.
        /// </summary>
        public void OpenUriAction(Uri uri) => Context.BrowserHistory.Add(uri.ToString());

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            void Fire()
            {
                if (callback())
                {
                    DeviceClock.Schedule(interval, Fire);
                }
            }
            DeviceClock.Schedule(interval, Fire);
        }

        public void QuitApplication()
        {
        }

        /// <summary>Sizes of the native views, as a phone would measure them.</summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            Size size;
            switch (view)
            {
                case Label label:
                    double font = label.FontSize > 0 ? label.FontSize : 14;
                    string[] lines = (label.Text ?? "").Split('\n');
                    size = new Size(lines.Max(l => l.Length) * font * 0.55, lines.Length * font * 1.3);
                    break;
                case Button button:
                    size = new Size((button.Text ?? "").Length * 8 + 32, 48);
                    break;
                case Switch _:
                    size = new Size(52, 32);
                    break;
                case Slider _:
                    size = new Size(200, 40);
                    break;
                case Stepper _:
                    size = new Size(100, 40);
                    break;
                case Picker _:
                    size = new Size(120, 40);
                    break;
                default:
                    size = new Size(40, 40);
                    break;
            }
            size = new Size(Math.Min(size.Width, widthConstraint), Math.Min(size.Height, heightConstraint));
            return new SizeRequest(size, size);
        }
    }
}

namespace SkiaSharp.Views.Forms
{
    /// <summary>Stand-in for SkiaSharp's Android renderer of SKCanvasView.</summary>
    public class SKCanvasViewRenderer : VisualElementRenderer<SKCanvasView>
    {
        public SKCanvasViewRenderer() : base(Xamarin.Forms.Platform.Android.Forms.Context)
        {
        }
    }
}

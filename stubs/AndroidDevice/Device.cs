// Stand-in for the phone itself: it launches MainActivity the way Android does, holds a
// landscape screen and carries out the commands the README lists, one a line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Android.Media;
using Android.Views;
using FenteBex.Droid;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace AndroidDevice
{
    public class Device
    {
        public MainActivity Activity { get; }

        public Screen Screen => Activity.Screen;

        public Device(int width = 1280, int height = 720, string locale = "en_US", string dataFolder = null)
        {
            if (dataFolder != null)
            {
                Environment.SetEnvironmentVariable("FENTEBEX_LOCAL_STORAGE", Path.GetFullPath(dataFolder));
            }
            Screen.WidthPixels = width;
            Screen.HeightPixels = height;
            Java.Util.Locale.Default = new Java.Util.Locale(locale);
            // A phone that starts has shown no dialog, opened no page and made no sound yet.
            DeviceClock.Reset();
            Android.App.AlertDialog.Showing.Clear();
            Android.Content.Context.BrowserHistory.Clear();
            MediaPlayer.Created.Clear();
            SoundPool.Created.Clear();
            // The app's handlers are async void and run on the main thread, which posts to no context.
            System.Threading.SynchronizationContext.SetSynchronizationContext(null);
            Activity = new MainActivity();
            Activity.PerformCreate(null);
        }

        /// <summary>Carries out one command line; returns false for quit.</summary>
        public bool Run(string line, TextWriter output)
        {
            string[] w = line.Trim().Split(' ', 2);
            string[] n = w.Length > 1 ? w[1].Split(' ') : new string[0];
            int I(int i) => int.Parse(n[i]);
            switch (w[0])
            {
                case "":
                    break;
                case "screen":
                    output.Write(Describe());
                    break;
                case "tap":
                    Tap(I(0), I(1));
                    break;
                case "doubletap":
                    Tap(I(0), I(1));
                    Tap(I(0), I(1));
                    break;
                case "drag":
                    Screen.Touch(MotionEventActions.Down, I(0), I(1));
                    // A drag is always ten Move events 10 ms apart on a straight line with integer
                    // steps. For example, "drag 300 200 600 200" moves to 330, then 360, and so on
                    // up to 600. A real finger gives as many moves as the touch hardware samples.
                    for (int step = 1; step <= 10; step++)
                    {
                        Screen.Touch(MotionEventActions.Move, I(0) + (I(2) - I(0)) * step / 10, I(1) + (I(3) - I(1)) * step / 10);
                        DeviceClock.Advance(10);
                    }
                    Screen.Touch(MotionEventActions.Up, I(2), I(3));
                    break;
                case "choose":
                    Screen.Choose(w[1]);
                    break;
                case "back":
                    Screen.Back();
                    break;
                case "wait":
                    DeviceClock.Advance(long.Parse(n[0]));
                    Screen.Sync();
                    break;
                case "sleep":
                    Screen.Sleep();
                    break;
                case "resume":
                    Screen.Resume();
                    break;
                case "shot":
                    Shot(w[1]);
                    break;
                case "quit":
                    return false;
                default:
                    output.WriteLine("unknown command: " + w[0]);
                    break;
            }
            return true;
        }

        /// <summary>One finger down and up at a point, with the short pause a finger takes.</summary>
        public void Tap(int x, int y)
        {
            Screen.Touch(MotionEventActions.Down, x, y);
            DeviceClock.Advance(50);
            Screen.Touch(MotionEventActions.Up, x, y);
            DeviceClock.Advance(50);
            Screen.Sync();
        }

        static string TextOf(VisualElement e)
        {
            switch (e)
            {
                case Label l: return l.Text;
                case Button b: return b.Text;
                case Switch s: return s.IsToggled ? "on" : "off";
                case Slider s: return s.Value.ToString("0.##");
                case Stepper s: return s.Value.ToString("0.##");
                case Picker p: return p.SelectedItem?.ToString();
                // A resource image shows the resource name its stream was made from.
                case Image i when i.Source is StreamImageSource s: return ResourceName(s.Stream) ?? "image";
                case Image i: return i.Source?.ToString();
                case WebView wv: return (wv.Source as HtmlWebViewSource)?.Html.Split("<title>").Skip(1).FirstOrDefault()?.Split("</title>")[0];
                default: return null;
            }
        }

        /// <summary>The resource name a stream delegate was made from, found in its closures.</summary>
        static string ResourceName(Delegate stream)
        {
            foreach (object value in stream.Target?.GetType().GetFields().Select(f => f.GetValue(stream.Target)) ?? Enumerable.Empty<object>())
            {
                string name = value as string ?? (value is Delegate inner ? ResourceName(inner) : null);
                if (name != null) return name;
            }
            return null;
        }

        /// <summary>What the screen shows: the visible views of the top page, dialogs, sound and browser.</summary>
        public string Describe()
        {
            var sb = new StringBuilder();
            Screen.Sync();
            void Walk(Element element, int depth)
            {
                if (element is VisualElement v)
                {
                    if (!v.IsVisible) return;
                    var b = Screen.BoundsOf(v);
                    string text = TextOf(v);
                    sb.AppendLine($"{new string(' ', depth * 2)}{v.GetType().Name} [{b.Left},{b.Top} {b.Width}x{b.Height}]{(v.IsEnabled ? "" : " disabled")}{(text != null ? " \"" + text.Replace("\n", "\\n").Replace("\r", "") + "\"" : "")}");
                }
                foreach (var child in ((IElementController)element).LogicalChildren)
                {
                    Walk(child, depth + 1);
                }
            }
            Walk(Screen.Top, 0);
            foreach (object sheet in Screen.Sheets)
            {
                switch (sheet)
                {
                    case AlertArguments a: sb.AppendLine($"alert \"{a.Title}\" \"{a.Message}\" buttons: {a.Accept} | {a.Cancel}"); break;
                    case ActionSheetArguments s: sb.AppendLine($"sheet \"{s.Title}\" buttons: {string.Join(" | ", s.Buttons)} | {s.Cancel}"); break;
                    case Picker p: sb.AppendLine($"list: {string.Join(" | ", p.Items)}"); break;
                }
            }
            foreach (var d in Android.App.AlertDialog.Showing)
            {
                sb.AppendLine($"dialog \"{d.Title}\" \"{d.Message}\" buttons: {string.Join(" | ", d.Buttons.Select(x => x.Key))}");
            }
            var raw = typeof(Resource.Raw).GetFields().ToDictionary(f => (int)f.GetValue(null), f => f.Name);
            foreach (var m in MediaPlayer.Created.Where(m => !m.IsReleased))
            {
                sb.AppendLine($"music {raw[m.ResourceId]} {(m.IsPlaying ? "playing" : "stopped")} volume {m.LeftVolume:0.##}{(m.Looping ? " looping" : "")}");
            }
            foreach (var p in SoundPool.Created.Where(p => !p.IsReleased))
            {
                sb.AppendLine("sounds played: " + string.Join(", ", p.Played.Select(x => raw[x.ResourceId])));
            }
            foreach (string url in Android.Content.Context.BrowserHistory)
            {
                sb.AppendLine("browser opened " + url);
            }
            return sb.ToString();
        }

        /// <summary>Saves the screen as a PNG: canvases as drawn, other views as their background colours and images.</summary>
        public void Shot(string file)
        {
            // Unlike a phone's screenshot, the image holds only background and BoxView colours,
            // SKCanvasView drawings and stream images of the top page, on black. No text, borders,
            // sheets or dialogs are drawn.
            Screen.Sync();
            using var surface = SKSurface.Create(new SKImageInfo(Screen.WidthPixels, Screen.HeightPixels));
            surface.Canvas.Clear(SKColors.Black);
            void Draw(Element element)
            {
                if (element is VisualElement v)
                {
                    if (!v.IsVisible) return;
                    var b = Screen.BoundsOf(v);
                    var rect = SKRect.Create(b.Left, b.Top, b.Width, b.Height);
                    var color = v is BoxView box ? box.Color : v.BackgroundColor;
                    if (color.A > 0)
                    {
                        using var paint = new SKPaint { Color = new SKColor((byte)(color.R * 255), (byte)(color.G * 255), (byte)(color.B * 255), (byte)(color.A * 255 * v.Opacity)) };
                        surface.Canvas.DrawRect(rect, paint);
                    }
                    using var imagePaint = new SKPaint { Color = SKColors.White.WithAlpha((byte)(255 * v.Opacity)) };
                    if (v is SKCanvasView canvas && canvas.DrawnImage != null)
                    {
                        surface.Canvas.DrawImage(canvas.DrawnImage, rect, imagePaint);
                    }
                    if (v is Image image && image.Source is StreamImageSource source)
                    {
                        using var stream = source.Stream(System.Threading.CancellationToken.None).Result;
                        using var bitmap = SKBitmap.Decode(stream);
                        surface.Canvas.DrawBitmap(bitmap, rect, imagePaint);
                    }
                }
                // A scroll view shows its content only inside its own bounds.
                surface.Canvas.Save();
                if (element is ScrollView scroll)
                {
                    var b = Screen.BoundsOf(scroll);
                    surface.Canvas.ClipRect(SKRect.Create(b.Left, b.Top, b.Width, b.Height));
                }
                foreach (var child in ((IElementController)element).LogicalChildren)
                {
                    Draw(child);
                }
                surface.Canvas.Restore();
            }
            Draw(Screen.Top);
            using var data = surface.Snapshot().Encode(SKEncodedImageFormat.Png, 100);
            File.WriteAllBytes(file, data.ToArray());
        }
    }
}

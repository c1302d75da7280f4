// Stand-in for Mono.Android (Xamarin.Android): the phone's operating system, plain. Only the
// members the Droid code calls, keeping real state that the device shows: views and touches,
// dialogs, intents (http and https addresses open in the device's browser), sound players.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Content.PM;
using Android.OS;

namespace Java.Lang
{
    public class Object
    {
    }
}

namespace Java.Util
{
    public class Locale : Java.Lang.Object
    {
        readonly string name;

        public Locale(string name)
        {
            this.name = name;
        }

        /// <summary>The device's locale setting.</summary>
        public static Locale Default { get; set; } = new Locale("en_US");

        public override string ToString() => name;
    }
}

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        readonly string text;

        Uri(string text)
        {
            this.text = text;
        }

        public static Uri Parse(string text) => new Uri(text);

        public string Scheme => text.Contains(":") ? text.Substring(0, text.IndexOf(':')) : null;

        public override string ToString() => text;
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        ScreenSize = 0x400
    }

    public enum ScreenOrientation
    {
        Landscape = 0
    }

    public enum PackageInfoFlags
    {
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string VersionName { get; internal set; }
    }

    public class PackageManager : Java.Lang.Object
    {
        readonly Context context;

        internal PackageManager(Context context)
        {
            this.context = context;
        }

        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            if (packageName != context.PackageName)
            {
                // Unlike Android, which throws PackageManager.NameNotFoundException for an unknown
                // package, this stub throws InvalidOperationException, and it knows only the app's
                // own package.
                throw new InvalidOperationException("No such package: " + packageName);
            }
            return new PackageInfo { VersionName = context.Manifest.Root.Attribute(Context.AndroidNs + "versionName")?.Value };
        }
    }
}

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        NewTask = 0x10000000
    }

    public class ActivityNotFoundException : Exception
    {
        public ActivityNotFoundException(string message) : base(message)
        {
        }
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";

        public Intent(string action, Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        public string Action { get; }

        public Android.Net.Uri Data { get; }

        public ActivityFlags Flags { get; private set; }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }
    }

    public class Context : Java.Lang.Object
    {
        internal static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";

        /// <summary>The app's Properties/AndroidManifest.xml, embedded in the assembly of its activity.</summary>
        internal XDocument Manifest { get; set; }

        public string PackageName => Manifest.Root.Attribute("package")?.Value;

        public PackageManager PackageManager => new PackageManager(this);

        /// <summary>Pixels per density-independent unit of the device's screen.</summary>
        public static double Density { get; set; } = 2.0;

        /// <summary>The addresses the device's browser opened, in order.</summary>
        public static List<string> BrowserHistory { get; } = new List<string>();

        /// <summary>
        /// This stub handles only ACTION_VIEW with an http or https address, recording it in
        /// BrowserHistory. Android starts any activity that matches the intent. This stub also
        /// never reads Flags, whereas Android requires NewTask when a context that is not an
        /// activity starts one.
        /// </summary>
        public void StartActivity(Intent intent)
        {
            string scheme = intent.Data?.Scheme;
            if (intent.Action == Intent.ActionView && (scheme == "http" || scheme == "https"))
            {
                BrowserHistory.Add(intent.Data.ToString());
                return;
            }
            throw new ActivityNotFoundException("No Activity found to handle " + intent.Data);
        }

        internal static XDocument ReadManifest(System.Reflection.Assembly assembly)
        {
            string name = assembly.GetManifestResourceNames().FirstOrDefault(n => n.EndsWith("AndroidManifest.xml"));
            using (Stream stream = name == null ? null : assembly.GetManifestResourceStream(name))
            {
                return stream == null ? new XDocument(new XElement("manifest")) : XDocument.Load(stream);
            }
        }
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
    }

    public static class Application
    {
        /// <summary>The application context; the first activity created sets it up.</summary>
        public static Context Context { get; internal set; }
    }

    public class Activity : Context
    {
        public Activity()
        {
            Manifest = ReadManifest(GetType().Assembly);
            Application.Context = new Context { Manifest = Manifest };
        }

        /// <summary>
        /// The body is empty and nothing checks that an override calls it. On Android, an activity
        /// whose OnCreate skips the base call fails with SuperNotCalledException.
        /// </summary>
        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        /// <summary>What Android calls to start the activity.</summary>
        public void PerformCreate(Bundle savedInstanceState) => OnCreate(savedInstanceState);
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        public int Which { get; }
    }

    public class AlertDialog : Java.Lang.Object
    {
        /// <summary>The dialogs on the device's screen, the newest last.</summary>
        public static List<AlertDialog> Showing { get; } = new List<AlertDialog>();

        public string Title { get; private set; }
        public string Message { get; private set; }
        public List<KeyValuePair<string, EventHandler<DialogClickEventArgs>>> Buttons { get; } = new List<KeyValuePair<string, EventHandler<DialogClickEventArgs>>>();

        public void Show() => Showing.Add(this);

        /// <summary>Presses the button with that text: the dialog closes and its handler runs.</summary>
        public void Press(string text)
        {
            int index = Buttons.FindIndex(b => b.Key == text);
            Showing.Remove(this);
            Buttons[index].Value?.Invoke(this, new DialogClickEventArgs(index == 0 ? -1 : -2));
        }

        public class Builder : Java.Lang.Object
        {
            readonly AlertDialog dialog = new AlertDialog();

            public Builder(Context context)
            {
            }

            public Builder SetTitle(string title)
            {
                dialog.Title = title;
                return this;
            }

            public Builder SetMessage(string message)
            {
                dialog.Message = message;
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                dialog.Buttons.Insert(0, new KeyValuePair<string, EventHandler<DialogClickEventArgs>>(text, handler));
                return this;
            }

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                dialog.Buttons.Add(new KeyValuePair<string, EventHandler<DialogClickEventArgs>>(text, handler));
                return this;
            }

            public AlertDialog Create() => dialog;
        }
    }
}

namespace Android.Media
{
    public enum Stream
    {
        Music = 3
    }

    /// <summary>A music player that keeps its state: resource, looping, playing, position, volumes.</summary>
    public class MediaPlayer : Java.Lang.Object
    {
        public static List<MediaPlayer> Created { get; } = new List<MediaPlayer>();

        public int ResourceId { get; private set; }
        public bool Looping { get; set; }
        public bool IsPlaying { get; private set; }
        public bool IsReleased { get; private set; }
        public int CurrentPosition { get; private set; }
        public float LeftVolume { get; private set; } = 1f;
        public float RightVolume { get; private set; } = 1f;

        /// <summary>
        /// This stub always returns a player, while Android's MediaPlayer.create returns null when
        /// creation fails.
        /// </summary>
        public static MediaPlayer Create(Context context, int resid)
        {
            var player = new MediaPlayer { ResourceId = resid };
            Created.Add(player);
            return player;
        }

        public void SetVolume(float leftVolume, float rightVolume)
        {
            LeftVolume = leftVolume;
            RightVolume = rightVolume;
        }

        /// <summary>
        /// CurrentPosition changes only through SeekTo here. A real player's position advances
        /// while it plays, and playback ends at the end of the sound unless Looping is set.
        /// </summary>
        public void Start() => IsPlaying = true;

        public void Pause() => IsPlaying = false;

        public void SeekTo(int msec) => CurrentPosition = msec;

        /// <summary>
        /// After Release this stub still accepts Start, SeekTo and SetVolume, where Android throws
        /// IllegalStateException for calls on a released player.
        /// </summary>
        public void Release()
        {
            IsPlaying = false;
            IsReleased = true;
        }
    }

    /// <summary>A sound-effect pool that keeps the sounds it loaded and those it played.</summary>
    public class SoundPool : Java.Lang.Object
    {
        public static List<SoundPool> Created { get; } = new List<SoundPool>();

        public Dictionary<int, int> Loaded { get; } = new Dictionary<int, int>();
        public List<(int ResourceId, float Volume)> Played { get; } = new List<(int, float)>();
        public bool IsReleased { get; private set; }

        public SoundPool(int maxStreams, Stream streamType, int srcQuality)
        {
            Created.Add(this);
        }

        public int Load(Context context, int resId, int priority)
        {
            // The sound is ready at once, and IDs count up from 1. Android loads in the
            // background, so Play before loading ends fails with 0.
            int soundId = Loaded.Count + 1;
            Loaded.Add(soundId, resId);
            return soundId;
        }

        /// <summary>
        /// This stub ignores rightVolume, priority, loop and rate, and it does not limit concurrent
        /// streams by maxStreams, as a real SoundPool does.
        /// </summary>
        public int Play(int soundID, float leftVolume, float rightVolume, int priority, int loop, float rate)
        {
            if (IsReleased || !Loaded.ContainsKey(soundID))
            {
                return 0;
            }
            Played.Add((Loaded[soundID], leftVolume));
            return Played.Count;
        }

        public void Release() => IsReleased = true;
    }
}

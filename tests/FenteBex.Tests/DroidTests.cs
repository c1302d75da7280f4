/*
 * Checks the Android side of the game against recorded platform state: the audio player's volume
 * and mute rules, locale-to-culture mapping, the review prompt, the touch effect's per-finger
 * routing, press and release recognizers on frames and item canvases, ad banner reloads, and
 * timers on the device clock. Most tests first open a Phone in a using block. They then act on the
 * game classes and read what the Android types recorded, such as MediaPlayer.Created,
 * SoundPool.Played, Context.BrowserHistory and AdView.Requests. Scenario tests build their game
 * with the statically imported Scn helpers, and Phone.Wait advances the clock the timers run on.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.Media;
using Android.Views;
using EscapeGameFrameWork2;
using EscapeGameFrameWork2.CustomControl;
using EscapeGameFrameWork2.Event;
using FenteBex.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;
using static FenteBex.Tests.Scn;

namespace FenteBex.Tests
{
    public class DroidTests
    {
        [Fact]
        public void AudioPlayerClampsBgmVolumeKeepsItThroughMuteAndANewTrackAndPlaysNoMutedOrUnknownSe()
        {
            using var phone = new Phone();
            var player = new GameAudioPlayer();
            player.Initialize();
            player.PrepareBgmResource("bgm_room.wav");
            player.PrepareSeResource("Switch", "se_switch.wav");
            // Each prepare call creates a native player, so the newest entries in the created
            // lists are the ones this player drives; bgm is captured here because it is replaced
            // further down.
            var bgm = MediaPlayer.Created.Last();
            var se = SoundPool.Created.Last();

            // 1.5 is above the allowed range, and the test expects it to be clamped to 1.
            player.BgmVolume = 1.5;
            Assert.Equal(1f, bgm.LeftVolume);
            player.BgmVolume = 0.25;
            // Muting forces the native volume to 0, and a volume set while muted (0.75) is stored
            // but not applied, so unmuting restores 0.75 rather than 0.25 or 1.
            player.IsBgmMuted = true;
            Assert.Equal(0f, bgm.LeftVolume);
            player.BgmVolume = 0.75;
            Assert.Equal(0f, bgm.LeftVolume);
            player.IsBgmMuted = false;
            Assert.Equal(0.75f, bgm.LeftVolume);
            player.PlayBgm();
            player.StopBgm();
            Assert.False(bgm.IsPlaying);

            // Preparing a new track while one plays and BGM is muted must release and stop the old
            // player; the new one starts silent and takes the stored 0.75 once unmuted.
            player.PlayBgm();
            player.IsBgmMuted = true;
            player.PrepareBgmResource("bgm_room.wav");
            var next = MediaPlayer.Created.Last();
            Assert.True(bgm.IsReleased);
            Assert.False(bgm.IsPlaying);
            player.PlayBgm();
            Assert.Equal(0f, next.LeftVolume);
            player.IsBgmMuted = false;
            Assert.Equal(0.75f, next.LeftVolume);

            // Only the last of these three calls may reach the pool: an unprepared name plays
            // nothing and a muted call plays nothing, so Played holds one entry with volume 0.5.
            player.PlaySe("Unknown");
            player.IsSeMuted = true;
            player.PlaySe("Switch");
            player.IsSeMuted = false;
            player.SeVolume = 0.5;
            player.PlaySe("Switch");
            Assert.Equal(new[] { (Resource.Raw.se_switch, 0.5f) }, se.Played);
        }

        /// <summary>
        /// Each row sets the Java default locale and expects a culture name: ms_MY keeps only ms,
        /// the old Java code in becomes id, gsw_CH maps to de-CH, an invalid region is dropped
        /// (de_#1 gives de), and a locale with no usable language falls back to en.
        /// </summary>
        [Theory]
        [InlineData("ms_MY", "ms")]
        [InlineData("in_ID", "id-ID")]
        [InlineData("gsw_CH", "de-CH")]
        [InlineData("de_#1", "de")]
        [InlineData("#a_#b", "en")]
        public void LocalizeMapsAndroidLocalesToDotnetCultures(string locale, string culture)
        {
            // The Java default locale is static, so each row overwrites what the previous row set.
            Java.Util.Locale.Default = new Java.Util.Locale(locale);
            Assert.Equal(culture, new Localize().GetCurrentCultureInfo().Name);
        }

        [Fact]
        public void ReviewDialogOpensTheWebStoreWhereNoAppTakesMarketAndCancelOpensNothing()
        {
            using var phone = new Phone();
            var review = new RequireReview { DialogTitle = "Rate", DialogText = "Please", DialogOkLabel = "OK", DialogCancelLabel = "Cancel" };
            // The first prompt is cancelled, so the browser must stay empty; the second prompt is
            // accepted.
            review.Execute();
            phone.Screen.Choose("Cancel");
            Assert.Empty(Android.Content.Context.BrowserHistory);
            review.Execute();
            Assert.Equal("Please", Android.App.AlertDialog.Showing.Single().Message);
            phone.Screen.Choose("OK");
            // With no app taking the market link, OK falls back to the web store page, which is
            // the only browser entry.
            Assert.Equal(new[] { "http://play.google.com/store/apps/details?id=com.fentebex.escape" }, Android.Content.Context.BrowserHistory);
        }

        /// <summary>
        /// Builds a 100 by 100 box at the start of its row with one touch effect that logs name,
        /// finger id and event type, for example a0:Pressed; capture decides whether a finger stays
        /// with this view after it leaves the view.
        /// </summary>
        static (BoxView, List<string>) Touchable(bool capture, string name)
        {
            var box = new BoxView { WidthRequest = 100, HeightRequest = 100, HorizontalOptions = LayoutOptions.Start };
            var log = new List<string>();
            var effect = new EscapeGameFrameWork2.CustomControl.GameTouchEffect { Capture = capture };
            effect.TouchAction += (s, e) => log.Add($"{name}{e.Id}:{e.Type}");
            box.Effects.Add(effect);
            return (box, log);
        }

        [Fact]
        public void TouchEffectCapturesOrHopsBetweenViews()
        {
            using var phone = new Phone();
            var (a, logA) = Touchable(false, "a");
            var (b, logB) = Touchable(false, "b");
            var (c, logC) = Touchable(true, "c");
            // Spacing 0 stacks the boxes directly under each other, so each box's top-left plus 10
            // lies inside only that box.
            phone.Main.Navigation.PushModalAsync(new ContentPage { Content = new StackLayout { Spacing = 0, Children = { a, b, c } } });
            // The screen is synced before any bounds are read, so X and Y below use the laid-out
            // positions.
            phone.Screen.Sync();
            int X(VisualElement v) => phone.Screen.BoundsOf(v).Left + 10;
            int Y(VisualElement v) => phone.Screen.BoundsOf(v).Top + 10;

            // Without capture the finger hops between views: leaving a logs a0:Exited, and b logs
            // b0:Entered, then the move and the release.
            phone.Screen.Touch(MotionEventActions.Down, X(a), Y(a));
            phone.Screen.Touch(MotionEventActions.Move, X(b), Y(b));
            phone.Screen.Touch(MotionEventActions.Up, X(b), Y(b));
            Assert.Equal(new[] { "a0:Pressed", "a0:Exited" }, logA);
            Assert.Equal(new[] { "b0:Entered", "b0:Moved", "b0:Released" }, logB);

            // c captures, so c reports the whole gesture even though it ends over a, and a's log
            // keeps only its two earlier entries.
            phone.Screen.Touch(MotionEventActions.Down, X(c), Y(c));
            phone.Screen.Touch(MotionEventActions.Move, X(a), Y(a));
            phone.Screen.Touch(MotionEventActions.Up, X(a), Y(a));
            Assert.Equal(new[] { "c0:Pressed", "c0:Moved", "c0:Released" }, logC);
            Assert.Equal(2, logA.Count);
        }

        [Fact]
        public void TouchEffectMovesEachFingerByItsOwnPlaceAndACancelEndsEveryFinger()
        {
            using var phone = new Phone();
            var (a, logA) = Touchable(false, "a");
            var (b, logB) = Touchable(false, "b");
            phone.Main.Navigation.PushModalAsync(new ContentPage { Content = new StackLayout { Spacing = 0, Children = { a, b } } });
            phone.Screen.Sync();
            // Events go straight to a's native view, so finger coordinates are relative to a's
            // top-left.
            var view = phone.Screen.RendererOf(a).View;
            // Gives a y inside b in a's coordinates: b's top minus a's top, plus 10; with 100-high
            // boxes and no spacing this would be 110.
            float inB = phone.Screen.BoundsOf(b).Top - phone.Screen.BoundsOf(a).Top + 10;
            // Each tuple is pointer id, x and y; index selects the finger that the action is
            // about.
            void Send(MotionEventActions action, int index, params (int, float, float)[] fingers) =>
                view.DispatchTouchEvent(new MotionEvent(action, index, fingers));

            Send(MotionEventActions.Down, 0, (0, 10, 10));
            Send(MotionEventActions.PointerDown, 1, (0, 10, 10), (1, 20, 20));
            // One move carries both fingers: finger 0 stays in a and logs a0:Moved, while finger 1
            // crosses into b and logs a1:Exited, b1:Entered and b1:Moved.
            Send(MotionEventActions.Move, 0, (0, 10, 12), (1, 20, inB));
            Assert.Equal(new[] { "a0:Pressed", "a1:Pressed", "a0:Moved", "a1:Exited" }, logA);
            Assert.Equal(new[] { "b1:Entered", "b1:Moved" }, logB);

            // Cancel ends every tracked finger in the view it is over at that moment: a for finger
            // 0 and b for finger 1.
            Send(MotionEventActions.Cancel, 0, (0, 10, 12), (1, 20, inB));
            Assert.Equal("a0:Cancelled", logA.Last());
            Assert.Equal("b1:Cancelled", logB.Last());
            // A new gesture with pointer id 1 at index 0 is logged as a1, so ids follow the
            // pointer id and not the index.
            Send(MotionEventActions.Down, 0, (1, 10, 10));
            Send(MotionEventActions.Up, 0, (1, 10, 10));
            Assert.Equal(new[] { "a1:Pressed", "a1:Released" }, logA.TakeLast(2));
        }

        [Fact]
        public void FramesAndItemCanvasesRunTheGamePressAndReleaseCommands()
        {
            using var phone = new Phone();
            var log = new List<string>();
            // Gives the view a height and both game recognizers; their commands log name:pressed
            // and name:released.
            Xamarin.Forms.View Pressable(Xamarin.Forms.View view, string name)
            {
                view.HeightRequest = 100;
                view.GestureRecognizers.Add(new GamePressedGestureRecognizer { Command = new Command(() => log.Add(name + ":pressed")) });
                view.GestureRecognizers.Add(new GameReleasedGestureRecognizer { Command = new Command(() => log.Add(name + ":released")) });
                return view;
            }
            var views = new[] { Pressable(new Frame(), "frame"), Pressable(new GameItemCanvasView(), "canvas") };
            phone.Main.Navigation.PushModalAsync(new ContentPage { Content = new StackLayout { Children = { views[0], views[1] } } });
            // Each view is tapped near its own top-left, and the expected log lists pressed before
            // released for each view, frame first.
            foreach (var view in views)
            {
                var bounds = phone.Screen.BoundsOf(view);
                phone.Device.Tap(bounds.Left + 10, bounds.Top + 10);
            }
            Assert.Equal(new[] { "frame:pressed", "frame:released", "canvas:pressed", "canvas:released" }, log);
        }

        [Fact]
        public void AdBannerLoadsOnStartAndAgainWhenAModalPageCloses()
        {
            using var phone = new Phone();
            // The banner is the native AdView control behind the single GameAdView on the main
            // page.
            var banner = (Android.Gms.Ads.AdView)phone.Screen.RendererOf(phone.Main.All<GameAdView>().Single()).Control;
            Assert.Single(banner.Requests);
            // Pushing a modal page and closing it with Back must trigger a second ad request, and
            // that request must carry the configured test device id.
            phone.Main.Navigation.PushModalAsync(new ContentPage());
            phone.Screen.Back();
            Assert.Equal(2, banner.Requests.Count);
            Assert.Contains("YOUR_TEST_DEVICE_ID_1", banner.Requests[1].TestDevices);
        }

        [Fact]
        public void TimersFireOnTheDeviceClockOneAtATimeAndMayLockInput()
        {
            using var phone = new Phone();
            // Areas at x 0, 10 and 20 start a 500 ms timer named slow with its lock flag true,
            // start a 100 ms timer named fast with it false, and step the base status forward;
            // each timer's completion sets the base directly to d or c.
            var mgr = Manager(Loc("room", Base("a* b c d"), actions:
                Act("GamePointAndClickAction", "0\\0\\9\\9", Ex("GameTimerStarter", "slow\\500\\true")) +
                Act("GamePointAndClickAction", "10\\0\\19\\9", Ex("GameTimerStarter", "fast\\100\\false")) +
                Act("GamePointAndClickAction", "20\\0\\29\\9", Ex("GameLocationBaseStatusChanger", "room\\Forward")) +
                Act("GameTimerCompleteAction", "slow", Ex("GameLocationBaseStatusChanger", "room\\Direct\\d")) +
                Act("GameTimerCompleteAction", "fast", Ex("GameLocationBaseStatusChanger", "room\\Direct\\c")),
                extra: "<IsStart>true</IsStart>"));
            var completed = new List<string>();
            mgr.TimerCompleted += (s, e) => completed.Add(e.Name);

            // While slow runs with input locked, the fast and Forward clicks have no effect, and
            // the image stays a.
            mgr.Click(5, 5);
            mgr.Click(15, 5);
            mgr.Click(25, 5);
            Assert.Equal("a", mgr.Image());
            // 499 ms is one short of slow's 500, so nothing has completed; one more millisecond
            // completes slow and jumps the image to d.
            phone.Wait(499);
            Assert.Empty(completed);
            phone.Wait(1);
            Assert.Equal("d", mgr.Image());
            // Now fast starts; Forward from d, the last status, leaves d, and 100 ms later fast
            // completes and sets c.
            mgr.Click(15, 5);
            mgr.Click(25, 5);
            Assert.Equal("d", mgr.Image());
            phone.Wait(100);
            Assert.Equal(new[] { "slow", "fast" }, completed);
            Assert.Equal("c", mgr.Image());
        }
    }
}

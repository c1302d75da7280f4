using System.IO;
using System.Linq;
using Android.Media;
using EscapeGameFrameWork2.CustomControl;
using FenteBex.Droid;
using SkiaSharp;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;

namespace FenteBex.Tests
{
    /// <summary>The app's jobs, played with touches on the device stand-in that starts MainActivity.</summary>
    public class AppTests
    {
        /// <summary>
        /// The sheet entry is chosen by its text, so this works whether or not the sheet also
        /// offers to resume a saved game.
        /// </summary>
        static void NewGame(Phone phone)
        {
            phone.TapScene(500, 300);
            phone.Screen.Choose("New game");
        }

        /// <summary>
        /// Joins the names of the active layers with commas. It gives "" when no layer is active,
        /// as checked after taps that hit no area.
        /// </summary>
        static string Layers(Phone phone) => string.Join(",", phone.Main.GameMgr.ActiveLayerStatusImageInfoArray.Select(r => r.Name));

        /// <summary>
        /// Single throws unless exactly one label contains "Selected item". The second line of that
        /// label is the item name, or "---" when nothing is selected.
        /// </summary>
        static string SelectedLabel(Phone phone) => phone.Main.All<Label>().Single(l => l.Text?.Contains("Selected item") == true).Text.Split('\n')[1];

        /// <summary>
        /// Reads from the image the last paint pass of the scene canvas drew, not from a
        /// screenshot. InScene maps the scene point to a pixel of that image.
        /// </summary>
        static SKColor ScenePixel(Phone phone, int x, int y)
        {
            using var bitmap = SKBitmap.FromImage(phone.Main.All<GameMainCanvasView>().Single().DrawnImage);
            var at = phone.InScene(x, y);
            return bitmap.GetPixel(at.X, at.Y);
        }

        /// <summary>
        /// The centre pixel of the slot canvas's last drawing.
        /// </summary>
        static SKColor SlotPixel(Phone phone, int index)
        {
            using var bitmap = SKBitmap.FromImage(phone.Slot(index).DrawnImage);
            return bitmap.GetPixel(bitmap.Width / 2, bitmap.Height / 2);
        }

        /// <summary>
        /// The top-left pixel of an embedded PNG. The play-through test compares it with a slot's
        /// centre pixel.
        /// </summary>
        static SKColor ImagePixel(string name)
        {
            using var bitmap = SKBitmap.Decode(typeof(App).Assembly.GetManifestResourceStream($"FenteBex.Resources.Images.{name}.png"));
            return bitmap.GetPixel(0, 0);
        }

        /// <summary>
        /// Decodes a memo page file saved in the phone's data folder.
        /// </summary>
        static SKColor PagePixel(Phone phone, string file, int x, int y)
        {
            using var bitmap = SKBitmap.Decode(Path.Combine(phone.Folder, file));
            return bitmap.GetPixel(x, y);
        }

        /// <summary>
        /// Top&lt;MenuPage&gt; requires the menu to be the page on top after the press.
        /// </summary>
        static MenuPage OpenMenu(Phone phone)
        {
            phone.Press(phone.Main.MenuButton_Pressed);
            return phone.Top<MenuPage>();
        }

        [Fact]
        public void StartPicksTheLanguageAndShowsTheTitle()
        {
            // A Japanese locale gives "ja". French has no entry of its own and falls back to "en".
            // Each phone is disposed before the next one starts.
            using (var phone = new Phone("ja_JP"))
            {
                Assert.Equal("ja", phone.Main.GameMgr.LanguageCode);
                Assert.Equal("title", phone.Main.GameMgr.ActiveBaseStatusImageInfo.Name);
            }
            using (var phone = new Phone("fr_FR"))
            {
                Assert.Equal("en", phone.Main.GameMgr.LanguageCode);
            }
        }

        [Fact]
        public void TappingTheTitleOffersNewGameWhichGoesToTheFirstRoomAndCancelStays()
        {
            using var phone = new Phone();
            phone.TapScene(500, 300);
            // With no auto-save, the title sheet offers only "New game". Cancel leaves the title
            // on screen and the hint button hidden.
            var sheet = Assert.IsType<ActionSheetArguments>(phone.Screen.Sheets.Single());
            Assert.Equal(new[] { "New game" }, sheet.Buttons);
            phone.Screen.Choose("Cancel");
            Assert.Equal("title", phone.Main.GameMgr.ActiveBaseStatusImageInfo.Name);
            Assert.False(phone.Buttons(phone.Main.HintButton_Pressed)[0].IsVisible);

            NewGame(phone);
            Assert.Equal("room_dark", phone.Main.GameMgr.ActiveBaseStatusImageInfo.Name);
            Assert.True(phone.Buttons(phone.Main.HintButton_Pressed)[0].IsVisible);
            Assert.True(phone.Buttons(phone.Main.MemoButton_Pressed)[0].IsVisible);
        }

        [Fact]
        public void DirectionButtonsFollowTheScenarioAndHideAMoveThatIsNotReady()
        {
            using var phone = new Phone();
            var main = phone.Main;
            // Ordered by grid column, so Down() reads left to right. For example, "v--" means only
            // the first column's down button shows.
            var downs = phone.Buttons(main.DownButton_Pressed).OrderBy(f => Grid.GetColumn(f)).ToArray();
            string Down() => string.Join("", downs.Select(f => f.IsVisible ? "v" : "-"));
            NewGame(phone);
            // Up is hidden while the room is dark. The lamp tap below makes that move ready.
            Assert.False(phone.Buttons(main.UpButton_Pressed)[0].IsVisible);
            Assert.True(phone.Buttons(main.LeftButton_Pressed)[0].IsVisible);
            Assert.Equal("---", Down());

            phone.TapScene(512, 60);
            phone.Press(main.UpButton_Pressed);
            Assert.Equal("shelf", main.GameMgr.ActiveBaseStatusImageInfo.Name);
            Assert.Equal("v--", Down());
            // Each scene reached from the room shows the down button in its own column: shelf
            // first, right-hand scene second, left-hand scene third.
            phone.Press(main.DownButton_Pressed);
            phone.Press(main.RightButton_Pressed);
            Assert.Equal("-v-", Down());
            phone.Press(main.DownButton_Pressed);
            phone.Press(main.LeftButton_Pressed);
            Assert.Equal("--v", Down());
        }

        [Fact]
        public void SceneAreasRunTheirExecutorsAndAMessageDimsTheSceneUntilTapped()
        {
            using var phone = new Phone();
            var main = phone.Main;
            var view = main.All<GameMainCanvasView>().Single();
            NewGame(phone);
            var dark = ScenePixel(phone, 512, 60);
            // Neither tap hits an area, so no layer is added and no sound is played.
            phone.TapScene(512, 300);
            phone.TapScene(600, 30);
            Assert.Equal("", Layers(phone));
            Assert.Empty(SoundPool.Created.Single().Played);

            // The lamp area adds its layer, changes the drawn pixel and plays se_switch once.
            phone.TapScene(512, 60);
            Assert.Equal("room_lamp_on", Layers(phone));
            Assert.NotEqual(dark, ScenePixel(phone, 512, 60));
            Assert.Equal(Resource.Raw.se_switch, SoundPool.Created.Single().Played.Single().ResourceId);

            phone.Press(main.UpButton_Pressed);
            phone.TapScene(500, 300);
            Assert.Contains(main.All<Label>(), l => l.IsVisible && l.Text == "\"Box\" was acquired.");
            // A message dims the scene canvas. A tap anywhere, here (10, 10), clears the message
            // and brings the opacity back to 1.
            Assert.True(view.Opacity < 1);
            phone.TapScene(10, 10);
            Assert.Null(main.GameMgr.Message);
            Assert.Equal(1, view.Opacity);
        }

        [Fact]
        public void ItemSlotsSelectOnPressAndPickUpOnDoubleTap()
        {
            using var phone = new Phone();
            var main = phone.Main;
            NewGame(phone);
            phone.TapScene(512, 60);
            phone.Press(main.UpButton_Pressed);
            // The first slot is hidden until the box is acquired. Closing the message leaves the
            // new item selected.
            Assert.False(phone.Slot(0).IsVisible);
            phone.TapScene(500, 300);
            phone.Press(main.CloseButton_Pressed);
            Assert.False(main.GameMgr.IsItemPickuped);
            Assert.True(phone.Slot(0).IsVisible);
            Assert.Equal("Box", SelectedLabel(phone));

            // Pressing the selected slot deselects it and pressing it again selects it. An empty
            // slot leaves the selection as it was. The 300 ms waits separate these single taps.
            phone.Tap(phone.Slot(0));
            Assert.Equal("---", SelectedLabel(phone));
            phone.Wait(300);
            phone.Tap(phone.Slot(0));
            Assert.Equal("Box", SelectedLabel(phone));
            phone.Wait(300);
            phone.Tap(phone.Slot(3));
            Assert.Equal("Box", SelectedLabel(phone));
            phone.Wait(300);

            var slot = phone.Screen.BoundsOf(phone.Slot(0));
            // The doubletap command runs two Device.Tap calls, each advancing the clock 100 ms.
            // The second press therefore comes 100 ms after the first, and this picks the item up
            // and shows the close button.
            phone.Device.Run($"doubletap {slot.Left + 20} {slot.Top + 20}", TextWriter.Null);
            Assert.True(main.GameMgr.IsItemPickuped);
            Assert.Equal("Box", SelectedLabel(phone));
            Assert.True(phone.Buttons(main.CloseButton_Pressed)[0].IsVisible);
            phone.Press(main.CloseButton_Pressed);
            Assert.False(main.GameMgr.IsItemPickuped);
            Assert.False(phone.Buttons(main.CloseButton_Pressed)[0].IsVisible);
        }

        [Fact]
        public void HintButtonShowsTheHintTheScenarioHasReached()
        {
            using var phone = new Phone();
            NewGame(phone);
            phone.Press(phone.Main.HintButton_Pressed);
            Assert.Equal("It is dark. Something hangs from the ceiling.", phone.Main.GameMgr.Message);
            phone.TapScene(10, 10);
            phone.TapScene(512, 60);
            phone.Press(phone.Main.HintButton_Pressed);
            Assert.Equal("Now that it is light, look up.", phone.Main.GameMgr.Message);
        }

        [Fact]
        public void MenuSavesAfterConfirmAndLoadsTheManualAndTheAutoSave()
        {
            using var phone = new Phone();
            var mgr = phone.Main.GameMgr;
            NewGame(phone);
            phone.TapScene(512, 60);
            var menu = OpenMenu(phone);
            // Both load buttons are disabled while neither save file exists.
            Assert.False(menu.FindByName<Button>("LoadButton").IsEnabled);
            Assert.False(menu.FindByName<Button>("LoadFromAutoButton").IsEnabled);
            phone.Tap(menu.FindByName<Button>("SaveButton"));
            // Cancelling the confirmation writes no FenteBex.dat. OK writes it, closes the menu
            // and shows a message.
            phone.Screen.Choose("Cancel");
            Assert.False(File.Exists(Path.Combine(phone.Folder, "FenteBex.dat")));
            phone.Tap(menu.FindByName<Button>("SaveButton"));
            phone.Screen.Choose("OK");
            Assert.True(File.Exists(Path.Combine(phone.Folder, "FenteBex.dat")));
            Assert.Empty(phone.Screen.Modals);
            Assert.Equal("The game was saved.", mgr.Message);

            phone.TapScene(10, 10);
            // The game leaves the saved room for the shelf, so loading must bring back room_dark.
            phone.Press(phone.Main.UpButton_Pressed);
            menu = OpenMenu(phone);
            Assert.True(menu.FindByName<Button>("LoadButton").IsEnabled);
            phone.Tap(menu.FindByName<Button>("LoadButton"));
            phone.Screen.Choose("OK");
            Assert.Equal("room_dark", mgr.ActiveBaseStatusImageInfo.Name);
            Assert.Equal("The saved game was loaded.", mgr.Message);

            phone.TapScene(10, 10);
            phone.Press(phone.Main.UpButton_Pressed);
            // Sleep writes the auto-save while on the shelf. The game then moves down, and loading
            // the auto-save returns to the shelf.
            phone.Screen.Sleep();
            phone.Screen.Resume();
            phone.Press(phone.Main.DownButton_Pressed);
            menu = OpenMenu(phone);
            phone.Tap(menu.FindByName<Button>("LoadFromAutoButton"));
            phone.Screen.Choose("OK");
            Assert.Equal("shelf", mgr.ActiveBaseStatusImageInfo.Name);
        }

        [Fact]
        public void MenuResetTakesEffectOnceTheMenuHasClosed()
        {
            using var phone = new Phone();
            NewGame(phone);
            phone.TapScene(512, 60);
            var menu = OpenMenu(phone);
            phone.Tap(menu.FindByName<Button>("ResetButton"));
            // The reset returns to the title only after OK has closed the menu. It also hides the
            // hint button and stops the music.
            phone.Screen.Choose("OK");
            Assert.Empty(phone.Screen.Modals);
            Assert.Equal("title", phone.Main.GameMgr.ActiveBaseStatusImageInfo.Name);
            Assert.False(phone.Buttons(phone.Main.HintButton_Pressed)[0].IsVisible);
            Assert.False(MediaPlayer.Created.Single().IsPlaying);
        }

        [Fact]
        public void MenuSoundAndDoubleTapSettingsChangeThePlayersAndSurviveARestart()
        {
            using var phone = new Phone();
            NewGame(phone);
            var menu = OpenMenu(phone);
            // Muting sets the music player's volume to 0 and disables the BGM slider.
            phone.Tap(menu.FindByName<Switch>("BgmMuteSwitch"));
            Assert.Equal(0f, MediaPlayer.Created.Single().LeftVolume);
            Assert.False(menu.FindByName<Slider>("BgmVolumeSlider").IsEnabled);
            phone.Tap(menu.FindByName<Slider>("SeVolumeSlider"), 0.25);
            var stepper = menu.FindByName<Stepper>("DoubleTapTimeoutStepper");
            // One stepper tap sets the timeout to 350 ms. MainPage takes the new value once the
            // menu is left.
            phone.Tap(stepper);
            Assert.Equal("350 ms", menu.FindByName<Label>("DoubleTapTimeoutValueLabel").Text);
            phone.Tap(menu.FindByName<Button>("BackToMainButton"));
            Assert.Equal(350, phone.Main.DoubleTapTimeoutMs);

            // Mute, SE volume and timeout still hold after the restart, and the player starts at
            // volume 0.
            phone.Restart();
            Assert.True(phone.Main.GameMgr.IsBgmMuted);
            Assert.Equal(0f, MediaPlayer.Created.Single().LeftVolume);
            Assert.Equal(0.25, phone.Main.GameMgr.SeVolume, 2);
            Assert.Equal(350, phone.Main.DoubleTapTimeoutMs);
        }

        [Fact]
        public void MenuShowsTheVersionAndOpensAndClosesItsThreePages()
        {
            using var phone = new Phone();
            var menu = OpenMenu(phone);
            Assert.Equal("1.0.0", menu.FindByName<Label>("VersionStringLabel").Text);
            // Each button opens a WebViewPage whose HTML carries the matching title. Its close
            // button returns to the same MenuPage instance.
            foreach (var (button, title) in new[] { ("HowToPlayButton", "How to play"), ("PrivacyPolicyButton", "Privacy policy"), ("ThanksToButton", "Thanks to") })
            {
                phone.Tap(menu.FindByName<Button>(button));
                var page = Assert.IsType<WebViewPage>(phone.Screen.Top);
                Assert.Contains($"<title>{title}</title>", ((HtmlWebViewSource)page.FindByName<WebView>("MainWebView").Source).Html);
                phone.Tap(page.FindByName<Button>("CloseButton"));
                Assert.Same(menu, phone.Top<MenuPage>());
            }
        }

        [Fact]
        public void MemoDrawsErasesKeepsTenPagesAndReopensOnTheLastOne()
        {
            using var phone = new Phone();
            NewGame(phone);
            phone.Press(phone.Main.MemoButton_Pressed);
            var memo = phone.Top<MemoPage>();
            var picker = memo.FindByName<Picker>("PagePicker");
            // Adds 116 to each y so the points are given in canvas pixels, on the test's
            // assumption that the canvas begins 116 pixels down the screen.
            void Drag(int x1, int y1, int x2, int y2) => phone.Device.Run($"drag {x1} {y1 + 116} {x2} {y2 + 116}", TextWriter.Null);
            // The first stroke uses the default black pen, the second is red, and the eraser's
            // vertical stroke clears (450, 200) to transparent.
            Drag(300, 200, 600, 200);
            phone.Tap(memo.FindByName<Image>("ImageWriteRed"));
            Drag(300, 300, 600, 300);
            phone.Tap(memo.FindByName<Image>("ImageErase"));
            Drag(450, 100, 450, 400);
            phone.Tap(picker);
            Assert.Equal(10, picker.Items.Count);
            // Changing page writes Page_1.png. The picker lists ten pages.
            phone.Screen.Choose("Page :  2");
            Assert.Equal(SKColors.Black, PagePixel(phone, "Page_1.png", 350, 200));
            Assert.Equal(SKColors.Red, PagePixel(phone, "Page_1.png", 350, 300));
            Assert.Equal(0, PagePixel(phone, "Page_1.png", 450, 200).Alpha);

            phone.Tap(memo.FindByName<Image>("ImageWriteRed"));
            Drag(100, 100, 200, 100);
            // Leaving the memo writes the page being edited.
            phone.Tap(memo.FindByName<Button>("BackToMainButton"));
            Assert.Equal(SKColors.Red, PagePixel(phone, "Page_2.png", 150, 100));

            phone.Press(phone.Main.MemoButton_Pressed);
            memo = phone.Top<MemoPage>();
            // The memo reopens on the last page used, index 1, and redraws its red stroke.
            Assert.Equal(1, memo.FindByName<Picker>("PagePicker").SelectedIndex);
            var view = memo.FindByName<GameMemoCanvasView>("MemoView");
            using (var shown = SKBitmap.FromImage(view.DrawnImage)) Assert.Equal(SKColors.Red, shown.GetPixel(150, 100));
            // Trash deletes the page file and clears the canvas.
            phone.Tap(memo.FindByName<Button>("TrashButton"));
            Assert.False(File.Exists(Path.Combine(phone.Folder, "Page_2.png")));
            using (var shown = SKBitmap.FromImage(view.DrawnImage)) Assert.Equal(0, shown.GetPixel(150, 100).Alpha);
        }

        [Fact]
        public void SleepSavesAndMutesResumeRestoresAndTheNextStartOffersToResume()
        {
            using var phone = new Phone();
            NewGame(phone);
            phone.TapScene(512, 60);
            phone.Screen.Sleep();
            // Sleep writes FenteBex.adt and silences the music. Resume sets the volume back to
            // 0.5.
            Assert.True(File.Exists(Path.Combine(phone.Folder, "FenteBex.adt")));
            Assert.Equal(0f, MediaPlayer.Created.Single().LeftVolume);
            phone.Screen.Resume();
            Assert.Equal(0.5f, MediaPlayer.Created.Single().LeftVolume);

            phone.Restart();
            // After a restart the title sheet also offers to resume. Choosing that brings back the
            // lit room and plays the music.
            phone.TapScene(500, 300);
            Assert.Equal(new[] { "New game", "Resume where you left off" }, ((ActionSheetArguments)phone.Screen.Sheets.Single()).Buttons);
            phone.Screen.Choose("Resume where you left off");
            Assert.Equal("room_lamp_on", Layers(phone));
            Assert.True(MediaPlayer.Created.Single().IsPlaying);
        }

        [Fact]
        public void PlayingFromTheTitleToTheEndingAsksForAReview()
        {
            using var phone = new Phone();
            var main = phone.Main;
            var mgr = main.GameMgr;
            NewGame(phone);
            phone.TapScene(512, 60);
            phone.Press(main.UpButton_Pressed);
            // Two taps on the box and one at (500, 150) take the key. Slot 1 then shows the
            // open-lid image.
            phone.TapScene(500, 300);
            phone.TapScene(500, 300);
            phone.TapScene(500, 150);
            phone.Press(main.CloseButton_Pressed);
            Assert.Equal(ImagePixel("box_lid_open"), SlotPixel(phone, 1));
            phone.Press(main.DownButton_Pressed);
            phone.Press(main.RightButton_Pressed);
            phone.Tap(phone.Slot(0));
            Assert.Equal("Key", SelectedLabel(phone));
            phone.TapScene(500, 400);
            // Taking the handle completes between 600 and 800 ms of clock time after the tap. Slot
            // 1 is then dimmed to 0.2.
            phone.Wait(600);
            Assert.False(mgr.IsItemAcquired("Handle"));
            phone.Wait(200);
            Assert.True(mgr.IsItemAcquired("Handle"));
            Assert.Equal(0.2, phone.Slot(1).Opacity);
            phone.Press(main.CloseButton_Pressed);
            phone.Press(main.DownButton_Pressed);
            phone.Press(main.LeftButton_Pressed);
            Assert.Equal("Door handle", SelectedLabel(phone));
            // Three taps on the door with the door handle selected open it. The next tap ends the
            // game: the music stops, applause plays, and the hint and memo buttons hide.
            phone.TapScene(750, 300);
            phone.TapScene(750, 300);
            phone.TapScene(750, 300);
            Assert.Equal("door_open", mgr.ActiveBaseStatusImageInfo.Name);
            phone.TapScene(500, 300);
            Assert.False(MediaPlayer.Created.Single().IsPlaying);
            Assert.Equal(Resource.Raw.se_applause, SoundPool.Created.Single().Played.Last().ResourceId);
            Assert.False(phone.Buttons(main.HintButton_Pressed)[0].IsVisible);
            Assert.False(phone.Buttons(main.MemoButton_Pressed)[0].IsVisible);
            // The review dialog appears after 1800 ms and by 2000 ms. Choosing "Write a review"
            // opens the store page.
            phone.Wait(1800);
            Assert.Empty(Android.App.AlertDialog.Showing);
            phone.Wait(200);
            phone.Screen.Choose("Write a review");
            Assert.Equal(new[] { "http://play.google.com/store/apps/details?id=com.fentebex.escape" }, Android.Content.Context.BrowserHistory);
        }
    }
}

using System.Linq;
using EscapeGameFrameWork2.CustomControl;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;

namespace FenteBex.Tests
{
    public class AppTests
    {
        static void TapScene(Phone phone, int x, int y)
        {
            var view = phone.Main.All<GameMainCanvasView>().Single();
            var b = phone.Screen.BoundsOf(view);
            phone.Tap(b.Left + (int)(view.PacOriginX + x * view.Expand), b.Top + (int)(view.PacOriginY + y * view.Expand));
        }

        [Fact]
        public void StartPicksTheLanguageAndShowsTheTitle()
        {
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
            TapScene(phone, 500, 300);
            var sheet = Assert.IsType<ActionSheetArguments>(phone.Screen.Sheets.Single());
            Assert.Equal(new[] { "New game" }, sheet.Buttons);
            phone.Screen.Choose("Cancel");
            Assert.Equal("title", phone.Main.GameMgr.ActiveBaseStatusImageInfo.Name);

            TapScene(phone, 500, 300);
            phone.Screen.Choose("New game");
            Assert.Equal("room_dark", phone.Main.GameMgr.ActiveBaseStatusImageInfo.Name);
            var hintAndMemo = phone.Main.All<Frame>().Where(f => f.Parent is Grid && Grid.GetRow(f) == 3).ToList();
            Assert.All(hintAndMemo, f => Assert.True(f.IsVisible));
        }

        [Fact]
        public void PlayingFromTheTitleToTheEndingAsksForAReview()
        {
            using var phone = new Phone();
            var mgr = phone.Main.GameMgr;
            TapScene(phone, 500, 300);
            phone.Screen.Choose("New game");
            TapScene(phone, 512, 60);
            Assert.Equal("room_lamp_on", string.Join(",", mgr.ActiveLayerStatusImageInfoArray.Select(r => r.Name)));
            mgr.OnUpMoveRequired();
            TapScene(phone, 500, 300);
            Assert.Equal("\"Box\" was acquired.", mgr.Message);
            TapScene(phone, 500, 300);
            TapScene(phone, 500, 150);
            mgr.OnItemPickupRequired(null);
            mgr.OnDownMoveRequired();
            mgr.OnRightMoveRequired();
            mgr.OnItemSelectRequired("Key");
            TapScene(phone, 500, 400);
            TapScene(phone, 500, 400);
            phone.Wait(1000);
            Assert.True(mgr.IsItemAcquired("Handle"));
            mgr.OnItemPickupRequired(null);
            mgr.OnDownMoveRequired();
            mgr.OnLeftMoveRequired();
            mgr.OnItemSelectRequired("Handle");
            TapScene(phone, 750, 300);
            TapScene(phone, 750, 300);
            TapScene(phone, 750, 300);
            TapScene(phone, 750, 300);
            Assert.Equal("door_open", mgr.ActiveBaseStatusImageInfo.Name);
            TapScene(phone, 500, 300);
            Assert.DoesNotContain(phone.Main.All<Frame>(), f => Grid.GetRow(f) == 3 && Grid.GetColumn(f) == 5 && f.IsVisible);
            phone.Wait(2000);
            phone.Screen.Choose("Write a review");
            Assert.Equal(new[] { "http://play.google.com/store/apps/details?id=com.fentebex.escape" }, Android.Content.Context.BrowserHistory);
        }
    }
}

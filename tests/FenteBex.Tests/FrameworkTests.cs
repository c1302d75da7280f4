/*
 * Drives GameManager through scenarios built with the Scn helpers and checks how its actions,
 * conditions and executors change the game world. The tests cover click hit tests, moves with down
 * alignment, location and item conditions, status changers and copiers, item handling, hints,
 * start and end events, and saving and loading. Most scenarios place 10 by 10 click areas side by
 * side along y 0 to 9 with Area. Fired clicks the centre of one area after clearing the message,
 * so the returned message shows which area's executors ran. Save and load tests run inside a
 * TempStorage, so their files land in a temporary folder that is deleted afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EscapeGameFrameWork2;
using EscapeGameFrameWork2.Event;
using Xunit;
using static FenteBex.Tests.Scn;

namespace FenteBex.Tests
{
    public class FrameworkTests
    {
        /// <summary>
        /// An executor that sets the manager's message to text; Fired reads that message back.
        /// </summary>
        static string Msg(string text) => Ex("GameMessageSetter", text);

        /// <summary>
        /// A point-and-click action on the square from x to x+9 by 0 to 9 (x 30 covers 30 to 39),
        /// with optional location and item conditions.
        /// </summary>
        static string Area(int x, string executors, string locConds = "", string itemConds = "") =>
            Act("GamePointAndClickAction", $"{x}\\0\\{x + 9}\\9", executors, locConds, itemConds);

        /// <summary>Clicks the area at x and tells which message it set, or null.</summary>
        static string Fired(GameManager mgr, int x)
        {
            // Clearing the message first means a null result shows that no action set a message on
            // this click.
            mgr.Message = null;
            mgr.Click(x + 5, 5);
            return mgr.Message;
        }

        [Fact]
        public void PointAndClickHitsTheRectangleButNotItsExcludedPartsAndNeverWithoutParameter()
        {
            // The first rectangle runs from 0,0 to 100,100 with 40,40 to 60,60 excluded; the
            // second action has no parameter and would set c if it ever fired.
            var mgr = Manager(Loc("room", Base("a* b c"), actions:
                Act("GamePointAndClickAction", "0\\0\\100\\100\\40\\40\\60\\60", Ex("GameLocationBaseStatusChanger", "room\\Direct\\b")) +
                Act("GamePointAndClickAction", null, Ex("GameLocationBaseStatusChanger", "room\\Direct\\c")),
                extra: "<IsStart>true</IsStart>"));
            // 150,50 is outside, 50,50 lies in the excluded part and 40,60 on its edge, so none of
            // these changes the image; 100,100 on the outer corner still hits, so both edges count
            // as inside.
            mgr.Click(150, 50);
            mgr.Click(50, 50);
            mgr.Click(40, 60);
            Assert.Equal("a", mgr.Image());
            mgr.Click(100, 100);
            Assert.Equal("b", mgr.Image());
        }

        [Fact]
        public void PolygonHitsInsideAnInPolygonUnlessAnExPolygonHoldsThePoint()
        {
            // An IN square 0 to 100 with an EX triangle 40,40 60,40 50,60 cut out of it, plus a
            // second IN triangle 200,0 300,0 250,100.
            var mgr = Manager(Loc("room", Base("a* b"), actions:
                Act("GamePolyPointAndClickAction", "IN_0_0_100_0_100_100_0_100\\EX_40_40_60_40_50_60", Ex("GameLocationBaseStatusChanger", "room\\Forward"))
                + Act("GamePolyPointAndClickAction", "IN_200_0_300_0_250_100", Ex("GameMessageSetter", "triangle")),
                extra: "<IsStart>true</IsStart>"));
            // 150,50 is in neither shape and 50,50 lies inside the EX triangle; at y 90 the
            // triangle spans only x 245 to 255, so 210,90 misses; 250,50 hits the triangle, and
            // 10,90 hits the square away from the cut.
            mgr.Click(150, 50);
            mgr.Click(50, 50);
            mgr.Click(210, 90);
            Assert.Equal("a", mgr.Image());
            Assert.Null(mgr.Message);
            mgr.Click(250, 50);
            Assert.Equal("triangle", mgr.Message);
            mgr.Click(10, 90);
            Assert.Equal("b", mgr.Image());
        }

        [Fact]
        public void MovesFollowReadyActionsAndDownAlignmentPicksOneFlag()
        {
            string Go(string to) => Ex("GameLocationChanger", to);
            // The hall's left move requires a base status named never, which the hall doesn't
            // have, so left must stay unavailable.
            var mgr = Manager(
                Loc("hall", Base("hall*"), actions:
                    Act("GameUpMoveAction", null, Go("up")) + Act("GameDownMoveAction", null, Go("end")) + Act("GameRightMoveAction", null, Go("odd")) +
                    Act("GameLeftMoveAction", null, Go("up"), Cond("LocationCondition", "hall", CondStatus("BaseStatus", null, 0, false, "never")))
                    , extra: "<IsStart>true</IsStart><DownDisplayAlignment>Start</DownDisplayAlignment>") +
                Loc("up", Base("up*"), actions: Act("GameDownMoveAction", null, Go("hall"))) +
                Loc("end", Base("end*"), actions: Act("GameDownMoveAction", null, Go("hall")), extra: "<DownDisplayAlignment>End</DownDisplayAlignment>") +
                Loc("odd", Base("odd*"), actions: Act("GameDownMoveAction", null, Go("hall")), extra: "<DownDisplayAlignment>Middle</DownDisplayAlignment>"));
            // The flags in order are up, down at start, down at centre, down at end, left and
            // right.
            string Flags() => $"{mgr.IsUpMovable} {mgr.IsDownMovableStart} {mgr.IsDownMovableCenter} {mgr.IsDownMovableEnd} {mgr.IsLeftMovable} {mgr.IsRightMovable}";

            // hall offers up, down with Start alignment and right; left is off because its
            // condition fails.
            Assert.Equal("True True False False False True", Flags());
            mgr.OnLeftMoveRequired();
            Assert.Equal("hall", mgr.Image());
            mgr.OnUpMoveRequired();
            Assert.Equal("up", mgr.Image());
            // up declares no alignment and reports down at centre; it has no up move, so a second
            // up request leaves the image at up.
            Assert.Equal("False False True False False False", Flags());
            mgr.OnUpMoveRequired();
            Assert.Equal("up", mgr.Image());
            mgr.OnDownMoveRequired();
            mgr.OnDownMoveRequired();
            Assert.Equal("end", mgr.Image());
            // end's End alignment sets only the end flag.
            Assert.Equal("False False False True False False", Flags());
            mgr.OnDownMoveRequired();
            mgr.OnRightMoveRequired();
            Assert.Equal("odd", mgr.Image());
            // odd's Middle alignment sets no down flag, and the down request that follows is not
            // carried out, so the image stays odd.
            Assert.Equal("False False False False False False", Flags());
            mgr.OnDownMoveRequired();
            Assert.Equal("odd", mgr.Image());
        }

        [Fact]
        public void LocationConditionsMatchAnyValueInvertWithElseFlagAndNeedEveryExPair()
        {
            // Builds one LayerStatusEx that needs L[0] to be y and L[1] to be x at the same time;
            // elseFlag true inverts the whole test.
            string ex(bool elseFlag) => "<LayerStatusExList><LayerStatusEx><ElseFlag>" + elseFlag.ToString().ToLower() + "</ElseFlag><Name>L</Name><IndexValuePairList>" +
                "<IndexValuePair><Index>0</Index><Value>y</Value></IndexValuePair><IndexValuePair><Index>1</Index><Value>x</Value></IndexValuePair></IndexValuePairList></LayerStatusEx></LayerStatusExList>";
            // The base starts at a, and L is an array of two slots, both x. Areas 0 to 40 each set
            // a message under one condition, 100 steps the base forward, and 110 and 120 set L[0]
            // or L[1] to y.
            var mgr = Manager(Loc("room", Base("a* b c"), Layer("L", "x* y", "<Count>2</Count><Type>Array</Type>"),
                Area(0, Msg("any"), Cond("LocationCondition", "room", CondStatus("BaseStatus", null, 0, false, "b", "c"))) +
                Area(10, Msg("else"), Cond("LocationCondition", "room", CondStatus("BaseStatus", null, 0, true, "a"))) +
                Area(20, Msg("layer"), Cond("LocationCondition", "room", "<LayerStatusList>" + CondStatus("LayerStatus", "L", 1, false, "y") + "</LayerStatusList>")) +
                Area(30, Msg("ex"), Cond("LocationCondition", "room", ex(false))) +
                Area(40, Msg("notex"), Cond("LocationCondition", "room", ex(true))) +
                Area(100, Ex("GameLocationBaseStatusChanger", "room\\Forward")) +
                Area(110, Ex("GameLocationLayerStatusChanger", "room\\L\\0\\Direct\\y")) +
                Area(120, Ex("GameLocationLayerStatusChanger", "room\\L\\1\\Direct\\y")),
                "<IsStart>true</IsStart>"));

            // At base a with L x,x: any needs b or c, else needs something other than a, layer
            // needs L[1]=y, and ex needs y,x, so only notex fires.
            Assert.Equal(new string[] { null, null, null, null, "notex" }, new[] { 0, 10, 20, 30, 40 }.Select(x => Fired(mgr, x)));
            Fired(mgr, 100);
            Fired(mgr, 110);
            // At base b with L y,x: any and else pass, layer still fails, ex matches both pairs,
            // and notex, being inverted, is off.
            Assert.Equal(new[] { "any", "else", null, "ex", null }, new[] { 0, 10, 20, 30, 40 }.Select(x => Fired(mgr, x)));
            Fired(mgr, 100);
            Fired(mgr, 120);
            // At base c with L y,y: layer passes, and ex fails because L[1] is no longer x, so
            // notex fires again.
            Assert.Equal(new[] { "any", "else", "layer", null, "notex" }, new[] { 0, 10, 20, 30, 40 }.Select(x => Fired(mgr, x)));
        }

        [Fact]
        public void ItemConditionFlagsFollowAcquireSelectAndConsume()
        {
            string[] flags = { "IsAcquired", "IsNotAcquired", "IsSelected", "IsNotSelected", "IsAllConsumed", "IsNotAllConsumed" };
            // Area i*10 sets the flag's own name as its message when the key's item condition with
            // that flag holds, so areas 0 to 50 read out the current flags.
            string areas = string.Concat(flags.Select((f, i) => Area(i * 10, Msg(f), itemConds: Cond("ItemCondition", "key", $"<Flag>{f}</Flag>"))));
            var mgr = Manager(Loc("room", Base("r*"), actions: areas +
                    Area(100, Ex("GameItemHandler", "key\\Acquire")) + Area(110, Ex("GameItemHandler", "key\\Consume")),
                    extra: "<IsStart>true</IsStart>"),
                Item("key", Base("k*")));
            string Holding() => string.Join(" ", Enumerable.Range(0, 6).Select(i => Fired(mgr, i * 10)).Where(m => m != null));

            Assert.Equal("IsNotAcquired IsNotSelected IsNotAllConsumed", Holding());
            Fired(mgr, 100);
            mgr.OnItemSelectRequired("key");
            Assert.Equal("IsAcquired IsSelected IsNotAllConsumed", Holding());
            // Consuming deselects the key, but the key still counts as acquired, now with all of
            // it consumed.
            Fired(mgr, 110);
            Assert.Equal("IsAcquired IsNotSelected IsAllConsumed", Holding());
        }

        [Fact]
        public void StatusChangersStepDirectResetAndShowLayersArrayAndQueueAlike()
        {
            string Chg(string param) => Ex("GameLocationLayerStatusChanger", param);
            // Layers lists C, three Q slots, two A slots and D, seven values in that order while
            // all of them are visible.
            var mgr = Manager(Loc("room", Base("a b* c"),
                Layer("C", "x* y z", "<IsCyclic>true</IsCyclic>") +
                Layer("Q", "p* q r", "<Count>3</Count><Type>Queue</Type>") +
                Layer("A", "m* n", "<Count>2</Count><Type>Array</Type>") +
                Layer("D", "m* n"),
                Area(0, Ex("GameLocationBaseStatusChanger", "room\\Forward")) +
                Area(10, Ex("GameLocationBaseStatusChanger", "room\\Rewind")) +
                Area(20, Chg("room\\C\\0\\Forward")) +
                Area(30, Chg("room\\C\\0\\Rewind")) +
                Area(40, Chg("room\\Q\\2\\Direct\\q")) +
                Area(50, Chg("room\\Q\\0\\Direct\\r")) +
                Area(60, Chg("room\\A\\1\\Direct\\n")) +
                Area(70, Chg("room\\Q\\0\\room\\A\\0\\Reset")) +
                Area(80, Chg("room\\C\\0\\Invisible")) +
                Area(90, Chg("room\\C\\0\\Visible")) +
                Area(100, Ex("GameLocationLayerStatusCopier", "room\\A\\1\\room\\D\\0")),
                "<IsStart>true</IsStart>"));
            void Tap(params int[] xs) { foreach (int x in xs) Fired(mgr, x); }

            // The base starts at b: three Forwards stop at the last status c, and four Rewinds
            // stop at a, with no wrap-around.
            Tap(0, 0, 0);
            Assert.Equal("c", mgr.Image());
            Tap(10, 10, 10, 10);
            Assert.Equal("a", mgr.Image());
            // C is cyclic, so Rewind from x wraps to z, and two Forwards then go z, x, y.
            Tap(30);
            Assert.Equal("z,p,p,p,m,m,m", mgr.Layers());
            Tap(20, 20);
            Assert.Equal("y,p,p,p,m,m,m", mgr.Layers());
            // Q is a queue: Direct q, then Direct r, give q,p,p and then r,q,p, with the newest
            // value in front whatever index is named; A[1] is set in place to n.
            Tap(40, 50, 60);
            Assert.Equal("y,r,q,p,m,n,m", mgr.Layers());
            // Copying A[1], which is n, into D gives n; hiding C drops its value from Layers and
            // leaves six.
            Tap(100, 80);
            Assert.Equal("r,q,p,m,n,n", mgr.Layers());
            // One Reset parameter names both Q and A, returning them to p,p,p and m,m; C reappears
            // at y, and D keeps its copied n.
            Tap(70, 90);
            Assert.Equal("y,p,p,p,m,m,n", mgr.Layers());
        }

        [Fact]
        public void ItemStatusChangersAndCopierChangeTheItemAndItsDefaultImage()
        {
            var mgr = Manager(Loc("room", Base("r*"), actions:
                    Area(0, Ex("GameItemAcquirerNoMsg", "box")) +
                    Area(10, Ex("GameItemBaseStatusChanger", "box\\Forward")) +
                    Area(20, Ex("GameItemLayerStatusChanger", "box\\lid\\0\\Direct\\open")) +
                    Area(30, Ex("GameItemLayerStatusCopier", "box\\lid\\0\\box\\seal\\0")),
                    extra: "<IsStart>true</IsStart>"),
                Item("box", Base("closed* shaken>closed"), Layer("lid", "shut* open") + Layer("seal", "shut* open")));
            // The box is acquired and put down, then its base steps to shaken, its lid is set to
            // open, and the lid is copied onto the seal.
            Fired(mgr, 0);
            mgr.OnItemPickupRequired(null);
            Fired(mgr, 10);
            Fired(mgr, 20);
            Fired(mgr, 30);
            // With the base at shaken, the reported default image is closed while both layers
            // report open; picking the box up shows the shaken image itself.
            Assert.Equal("closed", mgr.GetItemBaseStatusDefaultImageInfo("box").Name);
            Assert.Equal("open,open", string.Join(",", mgr.GetItemLayerStatusDefaultImageInfoArray("box").Select(r => r.Name)));
            mgr.OnItemPickupRequired("box");
            Assert.Equal("shaken", mgr.Image());
        }

        [Fact]
        public void ItemHandlerAndAcquirerRunTheirOperationsAndPickupEndActions()
        {
            var audio = new RecordingAudio();
            string room = Loc("room", Base("r*"), actions:
                Area(0, Ex("GameItemAcquirer", "coin")) +
                Area(10, Ex("GameItemAcquirer", "coin\\ja")) +
                Area(20, Ex("GameItemHandler", "coin\\Loss")) +
                Area(30, Ex("GameItemHandler", "coin\\Consume")) +
                Area(40, Ex("GameItemHandler", "coin\\unconsume\\select")),
                extra: "<IsStart>true</IsStart>");
            // Putting the coin down runs its pickup end action, which plays the Clink effect; the
            // coin starts with one consume count.
            string coin = Item("coin", Base("coin*"), actions: Act("GameItemPickupEndAction", null, Ex("GameSePlayer", "Clink")),
                extra: "<DisplayName>Coin</DisplayName><ConsumeCount>1</ConsumeCount>");
            var mgr = Manager(room, coin, audio: audio);
            var picked = new List<string>();
            mgr.ItemPickuped += (s, e) => picked.Add(e.Name);

            // Acquiring with no second parameter gives the quoted display-name message, selects
            // the coin and leaves it picked up, so its image shows.
            Assert.Equal("\"Coin\" was acquired.", Fired(mgr, 0));
            Assert.True(mgr.IsItemAcquired("coin"));
            Assert.Equal("coin", mgr.CurrentSelectedItemName);
            Assert.True(mgr.IsItemPickuped);
            Assert.Equal("coin", mgr.Image());
            // Putting the coin down ends the pickup: ItemPickuped fires again with a null name,
            // and Clink plays after the acquire sound.
            mgr.OnItemPickupRequired(null);
            Assert.Equal(new[] { "se:ItemAcquire", "se:Clink" }, audio.Played);
            Assert.Equal(new[] { "coin", null }, picked);

            // Loss removes the coin and clears the selection; the ja parameter then gives a
            // different message text for the same acquire.
            Fired(mgr, 20);
            Assert.False(mgr.IsItemAcquired("coin"));
            Assert.Null(mgr.CurrentSelectedItemName);
            Assert.Equal("Coinを手に入れた。", Fired(mgr, 10));
            mgr.OnItemPickupRequired(null);
            // Consume uses up the single count and deselects the coin; unconsume with select
            // restores one count and selects the coin again.
            Fired(mgr, 30);
            Assert.Equal(0, mgr.GetItemConsumeCount("coin"));
            Assert.Null(mgr.CurrentSelectedItemName);
            Fired(mgr, 40);
            Assert.Equal(1, mgr.GetItemConsumeCount("coin"));
            Assert.Equal("coin", mgr.CurrentSelectedItemName);
        }

        [Fact]
        public void HintsCloseInScenarioOrderAndReopenOnReset()
        {
            var mgr = Manager(Loc("room", Base("r*"), actions: Area(0, Ex("GameHintCloser", "first")) + Area(10, Ex("GameHintCloser", "second")),
                extra: "<IsStart>true</IsStart>"), hints: Hints("first=Look\\up", "second=Open it"));
            // The backslash in the first hint's text comes out as Environment.NewLine.
            Assert.Equal("Look" + Environment.NewLine + "up", mgr.HintMessage);
            // Closing second first still leaves first shown, because hints follow scenario order;
            // closing first then leaves none, and reset reopens them.
            Fired(mgr, 10);
            Assert.StartsWith("Look", mgr.HintMessage);
            Fired(mgr, 0);
            Assert.Null(mgr.HintMessage);
            mgr.OnResetRequired();
            Assert.StartsWith("Look", mgr.HintMessage);
        }

        [Fact]
        public void StartAndEndNotifiersRaiseTheirEvents()
        {
            var mgr = Manager(Loc("title", Base("t*"), actions: Area(0, Ex("GameStartEventNotifier", "room")) + Area(10, Ex("GameEndEventNotifier", "-")),
                extra: "<IsStart>true</IsStart>"));
            string started = null;
            bool ended = false;
            // Started carries the notifier's location name; Ended fires only when its own area is
            // clicked.
            mgr.Started += (s, e) => started = e.NewStartLocationName;
            mgr.Ended += (s, e) => ended = true;
            Fired(mgr, 0);
            Assert.Equal("room", started);
            Assert.False(ended);
            Fired(mgr, 10);
            Assert.True(ended);
        }

        /// <summary>
        /// Shared by the save, load and reset tests: area 0 acquires key without a message and
        /// closes hint h1, area 10 moves to hall, and area 20 copies layer K onto L; putting the
        /// key down steps room's base forward.
        /// </summary>
        static GameManager SaveLoadGame() => Manager(
            Loc("room", Base("a* b c"), Layer("K", "k*") + Layer("L", "m* n"), actions:
                Area(0, Ex("GameItemAcquirerNoMsg", "key") + Ex("GameHintCloser", "h1")) +
                Area(10, Ex("GameLocationChanger", "hall")) +
                Area(20, Ex("GameLocationLayerStatusCopier", "room\\K\\0\\room\\L\\0")), extra: "<IsStart>true</IsStart>") +
            Loc("hall", Base("hall*")),
            Item("key", Base("k*"), actions: Act("GameItemPickupEndAction", null, Ex("GameLocationBaseStatusChanger", "room\\Forward"))),
            Hints("h1=one", "h2=two"));

        [Fact]
        public void SaveAndLoadRestoreTheWorldPlainAndWithAKey()
        {
            using var dir = new TempStorage();
            // Runs once without a key and once with one; each pass builds a new manager but saves
            // under the same file name.
            foreach (string key in new[] { null, "secret" })
            {
                var mgr = SaveLoadGame();
                var results = new List<GameDataEventArgs.OpeResult>();
                mgr.DataSaveCompleted += (s, e) => results.Add(e.Result);
                mgr.DataLoadCompleted += (s, e) => results.Add(e.Result);
                Fired(mgr, 0);
                mgr.OnItemPickupRequired(null);
                Fired(mgr, 20);
                Assert.Equal("k", mgr.Layers());
                Fired(mgr, 10);
                mgr.SavePlayingData("game.dat", key);
                // An unkeyed save is plain XML that holds the current location, while a keyed save
                // must not contain that text.
                Assert.Equal(key == null, File.ReadAllText(Path.Combine(dir.Path, "game.dat")).Contains("<CurrentLocationName>hall"));

                // Reset returns to a with no key; the key is picked up before loading to check
                // that the load clears the pickup.
                mgr.OnResetRequired();
                Assert.Equal("a", mgr.Image());
                Assert.False(mgr.IsItemAcquired("key"));
                mgr.OnItemPickupRequired("key");
                mgr.LoadPlayingData("game.dat", key);
                Assert.Equal("hall", mgr.Image());
                Assert.True(mgr.IsItemAcquired("key"));
                // h1 was closed before saving, so the loaded state shows h2's text.
                Assert.Equal("two", mgr.HintMessage);
                Assert.False(mgr.IsItemPickuped);
                // The room keeps its saved base b and its copied layer.
                mgr.UpdateCurrentLocation("room");
                Assert.Equal("b", mgr.Image());
                Assert.Equal("k", mgr.Layers());
                Assert.Equal(new[] { GameDataEventArgs.OpeResult.SUCCESS, GameDataEventArgs.OpeResult.SUCCESS }, results);
            }
        }

        [Fact]
        public void LoadReportsAMissingFileAndADamagedOne()
        {
            using var dir = new TempStorage();
            var mgr = SaveLoadGame();
            var results = new List<GameDataEventArgs.OpeResult>();
            mgr.DataLoadFailed += (s, e) => results.Add(e.Result);
            // A missing file gives FILE_NO_EXISTS, while truncated XML and a keyed load of an
            // unkeyed save both give FAILED; only DataLoadFailed is recorded.
            mgr.LoadPlayingData("none.dat");
            File.WriteAllText(Path.Combine(dir.Path, "bad.dat"), "<GameWorldData><Curr");
            mgr.LoadPlayingData("bad.dat");
            mgr.SavePlayingData("good.dat");
            mgr.LoadPlayingData("good.dat", "wrong key");
            Assert.Equal(new[] { GameDataEventArgs.OpeResult.FILE_NO_EXISTS, GameDataEventArgs.OpeResult.FAILED, GameDataEventArgs.OpeResult.FAILED }, results);
            // After three failed loads, the game still runs from its untouched state.
            Fired(mgr, 0);
            Assert.True(mgr.IsItemAcquired("key"));
        }

        [Fact]
        public void ResetWhileAnItemIsPickedUpRestoresTheInitialState()
        {
            var mgr = SaveLoadGame();
            Fired(mgr, 0);
            Assert.True(mgr.IsItemPickuped);
            // A reset during a pickup ends the pickup and returns the game to its starting state.
            mgr.OnResetRequired();
            Assert.False(mgr.IsItemPickuped);
            Assert.False(mgr.IsItemAcquired("key"));
            Assert.Equal("a", mgr.Image());
        }
    }

    /// <summary>Points the storage stand-in's app folder at a fresh temporary folder.</summary>
    sealed class TempStorage : IDisposable
    {
        /// <summary>
        /// Field initialisers run before the constructor body, so the folder exists before the
        /// variable points at it.
        /// </summary>
        public readonly string Path = Directory.CreateTempSubdirectory("fentebex").FullName;

        /// <summary>
        /// The variable is process-wide, so only one TempStorage should be alive at a time; Dispose
        /// clears it.
        /// </summary>
        public TempStorage() => Environment.SetEnvironmentVariable("FENTEBEX_LOCAL_STORAGE", Path);

        public void Dispose()
        {
            // The recursive delete also removes any files saved during the test.
            Environment.SetEnvironmentVariable("FENTEBEX_LOCAL_STORAGE", null);
            Directory.Delete(Path, true);
        }
    }
}

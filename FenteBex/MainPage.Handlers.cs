/*
 * Connects the escape-game page's controls to GameMgr in both directions. GameMgr events trigger
 * repaints of the main scene canvas and the item canvases, and they restyle the item slots. Button
 * clicks and their bindable commands go through shared handle* methods: each one blinks the
 * button, dismisses any message, then asks GameMgr to move, pick up, show a hint or open a modal
 * page. Item slots use a shared pickupHandledItemName with a timer, so a single tap toggles
 * selection and a double tap picks the item up. Drawing scales fixed-size embedded bitmaps into
 * each canvas, and the saved environment settings are read back from local storage.
 */
using EscapeGameFrameWork2.CustomControl;
using EscapeGameFrameWork2.Event;
using EscapeGameFrameWork2.Resource;
using EscapeGameFrameWork2.Util;
using Plugin.NetStandardStorage.Abstractions.Interfaces;
using FenteBex.Resources;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml.Serialization;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Globalization;

namespace FenteBex
{
    #region 魔導脱出ゲームMP002
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : ContentPage
    {
        #region 魔導脱出ゲームMP002 画面のイベントハンドラ
        private void onActiveEntityUpdated(object sender, GameActiveEntityUpdateEventArgs e)
        {
            // Any change to the active entity means the scene may look different, so the main
            // canvas is only invalidated here; the actual drawing happens in
            // MainView_PaintSurfaceRequired.
            MainView.InvalidateSurface();
        }

        private void onItemAcquired(object sender, GameItemAcquireEventArgs e)
        {
            // A null name makes updateItemImage invalidate every item canvas and then restyle the
            // list. A newly acquired item can land in any slot, so no single canvas is targeted.
            updateItemImage(null, true);
            if (!string.IsNullOrEmpty(e.Name))
            {
                // Only a named acquisition scrolls the item strip back to its start. The scroll is
                // started without awaiting it.
                ItemScrollView.ScrollToAsync(0, 0, true);
            }
        }

        private void onItemSelected(object sender, GameItemSelectEventArgs e)
        {
            updateItemListStatus();
        }

        private void onItemPickuped(object sender, GameItemPickupEventArgs e)
        {
            updateItemListStatus();
        }

        private void onItemConsumed(object sender, GameItemConsumeEventArgs e)
        {
            updateItemListStatus();
        }

        private void onLocationStatusUpdated(object sender, GameLocationStatusChangeEventArgs e)
        {
            // This redraw and the one in onItemStatusUpdated are split by GameMgr.IsItemPickuped:
            // location changes repaint the main view only while it is false, and item changes only
            // while it is true.
            if (!GameMgr.IsItemPickuped)
            {
                MainView.InvalidateSurface();
            }
        }

        private void onMessageUpdated(object sender, GameMessageUpdateEventArgs e)
        {
            // The scene is dimmed whenever a message is showing and restored when the message is
            // cleared. The hint button and the dismiss paths all go through this handler.
            if (string.IsNullOrEmpty(e.Message))
            {
                MainView.Opacity = MAIN_IMAGE_ACTIVE_OPACITY;
            }
            else
            {
                MainView.Opacity = MAIN_IMAGE_INACTIVE_OPACITY;
            }
        }

        private void onItemStatusUpdated(object sender, GameItemStatusChangeEventArgs e)
        {
            if (GameMgr.IsItemPickuped)
            {
                MainView.InvalidateSurface();
            }
            // This runs after the optional main-view redraw. Only the changed item's canvas is
            // invalidated here, and the list styling is left as it is.
            updateItemImage(e.Name, false);
        }

        private void MainView_PointAndClicked(object sender, GamePointAndClickEventArgs e)
        {
            // While a message is shown, the first click on the scene only dismisses it. The click
            // is not passed to GameMgr, so the player can't act on the scene through an open
            // message.
            if (!string.IsNullOrEmpty(GameMgr.Message))
            {
                GameMgr.Message = null;
                return;
            }
            GameMgr.OnActiveImagePointAndClick(sender, e);
        }

        private void MainView_PaintSurfaceRequired(object sender, SKPaintSurfaceEventArgs args)
        {
            drawBitmapToCanvas(MainView, args.Surface.Canvas, GameMgr.ActiveBaseStatusImageInfo, GameMgr.ActiveLayerStatusImageInfoArray);
        }

        private void ItemView_PaintSurfaceRequired(object sender, SKPaintSurfaceEventArgs args)
        {
            // The sender is found by reference among the item canvases. Index i follows the
            // acquisition-ordered name array, so itemImageList must hold at least as many canvases
            // as there are names.
            for (int i = 0; i < GameMgr.ItemNameArrayOrderByAcquiredIndex.Length; i++)
            {
                if (itemImageList[i] == sender)
                {
                    drawBitmapToCanvas(itemImageList[i], args.Surface.Canvas, GameMgr.GetItemBaseStatusDefaultImageInfo(GameMgr.ItemNameArrayOrderByAcquiredIndex[i]), GameMgr.GetItemLayerStatusDefaultImageInfoArray(GameMgr.ItemNameArrayOrderByAcquiredIndex[i]));
                    return;
                }
            }
            // A canvas that isn't in the list is drawn with whatever GameMgr returns for a null
            // item name.
            drawBitmapToCanvas(sender as GameCanvasView, args.Surface.Canvas, GameMgr.GetItemBaseStatusDefaultImageInfo(null), GameMgr.GetItemLayerStatusDefaultImageInfoArray(null));
        }

        private void MainViewMessage_Clicked(object sender, EventArgs e)
        {
            GameMgr.Message = null;
        }
        #endregion

        #region 魔導脱出ゲームMP002 ページサイズとフォント調整
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            // The font size is recomputed on every allocation, because the selected item's display
            // name can change without a size change.
            updateDisplayFontSize();
            // prevWidth and prevHeight keep repeated allocations of the same size from triggering
            // a full redraw and restyle of the item list.
            if (prevWidth != width || prevHeight != height)
            {
                prevWidth = width;
                prevHeight = height;
                MainView.InvalidateSurface();
                updateItemListStatus();
            }
        }
        #endregion

        #region 魔導脱出ゲームMP002 ボタン関連
        private void UpButton_Clicked(object sender, EventArgs e)
        {
            handleUpButtonPushed();
        }

        private void DownButton_Clicked(object sender, EventArgs e)
        {
            handleDownButtonPushed();
        }

        private void LeftButton_Clicked(object sender, EventArgs e)
        {
            handleLeftButtonPushed();
        }

        private void RightButton_Clicked(object sender, EventArgs e)
        {
            handleRightButtonPushed();
        }

        private void CloseButton_Clicked(object sender, EventArgs e)
        {
            handleCloseButtonPushed();
        }

        private void MemoButton_Clicked(object sender, EventArgs e)
        {
            handleMemoButtonPushed();
        }

        private void MenuButton_Clicked(object sender, EventArgs e)
        {
            handleMenuButtonPushed();
        }

        private void HintButton_Clicked(object sender, EventArgs e)
        {
            handleHintButtonPushed();
        }

        /// <summary>
        /// Each command is created on the first get and then cached, so every binding reads the
        /// same instance. Pressed commands run the same handle* method as the matching Clicked
        /// handler.
        /// </summary>
        public ICommand CloseButton_Pressed
        {
            get
            {
                if (closeButton_Pressed == null)
                {
                    closeButton_Pressed = new Command((parameter) =>
                    {
                        handleCloseButtonPushed();
                    });
                }
                return closeButton_Pressed;
            }
        }

        /// <summary>
        /// Release commands exist so bindings have a target. Their action does nothing.
        /// </summary>
        public ICommand CloseButton_Released
        {
            get
            {
                if (closeButton_Released == null)
                {
                    closeButton_Released = new Command((parameter) =>
                    {
                        // 何もしない
                    });
                }
                return closeButton_Released;
            }
        }

        public ICommand UpButton_Pressed
        {
            get
            {
                if (upButton_Pressed == null)
                {
                    upButton_Pressed = new Command((parameter) =>
                    {
                        handleUpButtonPushed();
                    });
                }
                return upButton_Pressed;
            }
        }

        public ICommand UpButton_Released
        {
            get
            {
                if (upButton_Released == null)
                {
                    upButton_Released = new Command((parameter) =>
                    {
                        // 何もしない
                    });
                }
                return upButton_Released;
            }
        }

        public ICommand DownButton_Pressed
        {
            get
            {
                if (downButton_Pressed == null)
                {
                    downButton_Pressed = new Command((parameter) =>
                    {
                        handleDownButtonPushed();
                    });
                }
                return downButton_Pressed;
            }
        }

        public ICommand DownButton_Released
        {
            get
            {
                if (downButton_Released == null)
                {
                    downButton_Released = new Command((parameter) =>
                    {
                        // 何もしない
                    });
                }
                return downButton_Released;
            }
        }

        public ICommand LeftButton_Pressed
        {
            get
            {
                if (leftButton_Pressed == null)
                {
                    leftButton_Pressed = new Command((parameter) =>
                    {
                        handleLeftButtonPushed();
                    });
                }
                return leftButton_Pressed;
            }
        }

        public ICommand LeftButton_Released
        {
            get
            {
                if (leftButton_Released == null)
                {
                    leftButton_Released = new Command((parameter) =>
                    {
                        // 何もしない
                    });
                }
                return leftButton_Released;
            }
        }

        public ICommand RightButton_Pressed
        {
            get
            {
                if (rightButton_Pressed == null)
                {
                    rightButton_Pressed = new Command((parameter) =>
                    {
                        handleRightButtonPushed();
                    });
                }
                return rightButton_Pressed;
            }
        }

        public ICommand RightButton_Released
        {
            get
            {
                if (rightButton_Released == null)
                {
                    rightButton_Released = new Command((parameter) =>
                    {
                        // 何もしない
                    });
                }
                return rightButton_Released;
            }
        }

        public ICommand MemoButton_Pressed
        {
            get
            {
                if (memoButton_Pressed == null)
                {
                    memoButton_Pressed = new Command((parameter) =>
                    {
                        handleMemoButtonPushed();
                    });
                }
                return memoButton_Pressed;
            }
        }

        public ICommand MemoButton_Released
        {
            get
            {
                if (memoButton_Released == null)
                {
                    memoButton_Released = new Command((parameter) =>
                    {
                        // 何もしない
                    });
                }
                return memoButton_Released;
            }
        }

        public ICommand MenuButton_Pressed
        {
            get
            {
                if (menuButton_Pressed == null)
                {
                    menuButton_Pressed = new Command((parameter) =>
                    {
                        handleMenuButtonPushed();
                    });
                }
                return menuButton_Pressed;
            }
        }

        public ICommand MenuButton_Released
        {
            get
            {
                if (menuButton_Released == null)
                {
                    menuButton_Released = new Command((parameter) =>
                    {
                        // 何もしない
                    });
                }
                return menuButton_Released;
            }
        }

        public ICommand HintButton_Pressed
        {
            get
            {
                if (hintButton_Pressed == null)
                {
                    hintButton_Pressed = new Command((parameter) =>
                    {
                        handleHintButtonPushed();
                    });
                }
                return hintButton_Pressed;
            }
        }

        public ICommand HintButton_Released
        {
            get
            {
                if (hintButton_Released == null)
                {
                    hintButton_Released = new Command((parameter) =>
                    {
                        // 何もしない
                    });
                }
                return hintButton_Released;
            }
        }

        /// <summary>
        /// Every handle* method shares the same sequence: set the blink colour, start a one-shot
        /// timer that restores the colours, then act. Returning false from the timer callback stops
        /// it from repeating.
        /// </summary>
        private void handleCloseButtonPushed()
        {
            CloseButtonInner.BackgroundColor = (Color)Resources["ButtonBlinkColor"];
            Device.StartTimer(TimeSpan.FromMilliseconds(Constants.BUTTON_BLINK_MS), () =>
            {
                // clearButtonBackgroundColor resets every button, not just this one. Blinks that
                // overlap are therefore all ended by whichever timer fires first.
                clearButtonBackgroundColor();
                return false;
            });

            if (!string.IsNullOrEmpty(GameMgr.Message))
            {
                GameMgr.Message = null;
            }
            // Passing null to the pickup request is how closing leaves the picked-up item view.
            GameMgr.OnItemPickupRequired(null);
        }

        private void handleUpButtonPushed()
        {
            UpButtonInner.BackgroundColor = (Color)Resources["ButtonBlinkColor"];
            Device.StartTimer(TimeSpan.FromMilliseconds(Constants.BUTTON_BLINK_MS), () =>
            {
                clearButtonBackgroundColor();
                return false;
            });

            if (!string.IsNullOrEmpty(GameMgr.Message))
            {
                GameMgr.Message = null;
            }
            // The message is cleared before the move, so the scene is no longer dimmed when the
            // move's repaint happens.
            GameMgr.OnUpMoveRequired();
        }

        private void handleDownButtonPushed()
        {
            // The down button exists in three placements, and only the visible ones are flashed.
            // The reset still restores all three.
            if (DownButtonStart.IsVisible)
            {
                DownButtonStartInner.BackgroundColor = (Color)Resources["ButtonBlinkColor"];
            }
            if (DownButtonCenter.IsVisible)
            {
                DownButtonCenterInner.BackgroundColor = (Color)Resources["ButtonBlinkColor"];
            }
            if (DownButtonEnd.IsVisible)
            {
                DownButtonEndInner.BackgroundColor = (Color)Resources["ButtonBlinkColor"];
            }
            Device.StartTimer(TimeSpan.FromMilliseconds(Constants.BUTTON_BLINK_MS), () =>
            {
                clearButtonBackgroundColor();
                return false;
            });

            if (!string.IsNullOrEmpty(GameMgr.Message))
            {
                GameMgr.Message = null;
            }
            GameMgr.OnDownMoveRequired();
        }

        private void handleLeftButtonPushed()
        {
            LeftButtonInner.BackgroundColor = (Color)Resources["ButtonBlinkColor"];
            Device.StartTimer(TimeSpan.FromMilliseconds(Constants.BUTTON_BLINK_MS), () =>
            {
                clearButtonBackgroundColor();
                return false;
            });

            if (!string.IsNullOrEmpty(GameMgr.Message))
            {
                GameMgr.Message = null;
            }
            GameMgr.OnLeftMoveRequired();
        }

        private void handleRightButtonPushed()
        {
            RightButtonInner.BackgroundColor = (Color)Resources["ButtonBlinkColor"];
            Device.StartTimer(TimeSpan.FromMilliseconds(Constants.BUTTON_BLINK_MS), () =>
            {
                clearButtonBackgroundColor();
                return false;
            });

            if (!string.IsNullOrEmpty(GameMgr.Message))
            {
                GameMgr.Message = null;
            }
            GameMgr.OnRightMoveRequired();
        }

        private void handleMemoButtonPushed()
        {
            MemoButtonInner.BackgroundColor = (Color)Resources["ButtonBlinkColor"];
            Device.StartTimer(TimeSpan.FromMilliseconds(Constants.BUTTON_BLINK_MS), () =>
            {
                clearButtonBackgroundColor();
                return false;
            });

            // pushPageHandled stops a second press, or a click and a command firing together, from
            // pushing a second memo or menu page. It is set here and not cleared in this file, so
            // until other code resets it, further presses only blink.
            if (pushPageHandled)
            {
                return;
            }
            pushPageHandled = true;
            // The reference is kept so AutoDataSave can reach the open page. clearPushedPageInfo
            // drops it.
            memoPage = new MemoPage(this);
            Navigation.PushModalAsync(new NavigationPage(memoPage));
        }

        private void handleMenuButtonPushed()
        {
            MenuButtonInner.BackgroundColor = (Color)Resources["ButtonBlinkColor"];
            Device.StartTimer(TimeSpan.FromMilliseconds(Constants.BUTTON_BLINK_MS), () =>
            {
                clearButtonBackgroundColor();
                return false;
            });

            if (pushPageHandled)
            {
                return;
            }
            pushPageHandled = true;
            // The menu page gets the current save and reset permissions when it is created, so
            // changing them later doesn't affect a page that is already open.
            menuPage = new MenuPage(this, isSaveEnabled, isResetEnabled);
            Navigation.PushModalAsync(new NavigationPage(menuPage));
        }

        private void handleHintButtonPushed()
        {
            HintButtonInner.BackgroundColor = (Color)Resources["ButtonBlinkColor"];
            Device.StartTimer(TimeSpan.FromMilliseconds(Constants.BUTTON_BLINK_MS), () =>
            {
                clearButtonBackgroundColor();
                return false;
            });

            // The hint is shown by setting it as the current message. onMessageUpdated then dims
            // the scene, and the next tap or button press clears it.
            GameMgr.Message = GameMgr.HintMessage;
        }

        private void clearButtonBackgroundColor()
        {
            CloseButtonInner.BackgroundColor = (Color)Resources["ButtonColor"];
            UpButtonInner.BackgroundColor = (Color)Resources["ButtonColor"];
            DownButtonStartInner.BackgroundColor = (Color)Resources["ButtonColor"];
            DownButtonCenterInner.BackgroundColor = (Color)Resources["ButtonColor"];
            DownButtonEndInner.BackgroundColor = (Color)Resources["ButtonColor"];
            LeftButtonInner.BackgroundColor = (Color)Resources["ButtonColor"];
            RightButtonInner.BackgroundColor = (Color)Resources["ButtonColor"];
            MemoButtonInner.BackgroundColor = (Color)Resources["ButtonColor"];
            MenuButtonInner.BackgroundColor = (Color)Resources["ButtonColor"];
            HintButtonInner.BackgroundColor = (Color)Resources["ButtonColor"];
        }
        #endregion

        #region 魔導脱出ゲームMP002 アイテムリスト関連
        /// <summary>
        /// A single press toggles selection of the slot's item and starts the double-tap window.
        /// The command parameter is the slot index as a string, and int.Parse throws if it isn't a
        /// number.
        /// </summary>
        public ICommand ItemButton_Pressed
        {
            get
            {
                if (itemButton_Pressed == null)
                {
                    itemButton_Pressed = new Command((parameter) =>
                    {
                        if (!itemButtonOperate)
                        {
                            return;
                        }

                        // A press that comes while the double-tap window is still open is ignored.
                        // This keeps the second tap of a double tap from undoing the selection
                        // made by the first.
                        if (!string.IsNullOrEmpty(pickupHandledItemName))
                        {
                            return;
                        }

                        int idx = int.Parse(parameter as string);
                        // Out-of-range indices are ignored. An empty slot beyond the known names
                        // does nothing.
                        if (idx < 0 || idx >= GameMgr.ItemNameArrayOrderByAcquiredIndex.Length)
                        {
                            return;
                        }

                        string itemName = GameMgr.ItemNameArrayOrderByAcquiredIndex[idx];
                        // Only acquired items with a consume count above zero can be selected.
                        // Pressing any other slot still opens the window below without changing
                        // selection.
                        if (GameMgr.IsItemAcquired(itemName) && GameMgr.GetItemConsumeCount(itemName) > 0)
                        {
                            if (!string.IsNullOrEmpty(GameMgr.Message))
                            {
                                GameMgr.Message = null;
                            }

                            if (string.Equals(itemName, pickupHandledItemName))
                            {
                                return;
                            }
                            // Pressing the item that is already selected deselects it by
                            // requesting a null selection. Any other usable item becomes the
                            // selection.
                            if (itemName.Equals(GameMgr.CurrentSelectedItemName))
                            {
                                GameMgr.OnItemSelectRequired(null);
                            }
                            else
                            {
                                GameMgr.OnItemSelectRequired(itemName);
                            }
                        }
                        // The window is measured in DoubleTapTimeoutMs, which loadEnvironmentData
                        // can set. For example, with 300, ItemButton_DoubleTapped only accepts a
                        // tap on the same slot within 300 ms of this press.
                        pickupHandledItemName = itemName;
                        Device.StartTimer(TimeSpan.FromMilliseconds((int)DoubleTapTimeoutMs), () =>
                        {
                            pickupHandledItemName = null;
                            return false;
                        });
                    });
                }
                return itemButton_Pressed;
            }
        }

        public ICommand ItemButton_Released
        {
            get
            {
                if (itemButton_Released == null)
                {
                    itemButton_Released = new Command((parameter) =>
                    {
                        // 何もしない
                    });
                }
                return itemButton_Released;
            }
        }


        /// <summary>
        /// This completes a double tap. It acts only if the slot's item is still the one recorded
        /// by the first press, the window hasn't expired, and the item is still usable.
        /// </summary>
        private void ItemButton_DoubleTapped(string itemIdx)
        {
            if (!itemButtonOperate)
            {
                return;
            }

            int idx = int.Parse(itemIdx);
            if (idx < 0 || idx >= GameMgr.ItemNameArrayOrderByAcquiredIndex.Length)
            {
                return;
            }

            string itemName = GameMgr.ItemNameArrayOrderByAcquiredIndex[idx];
            // pickupHandledItemName matches only while the timer from ItemButton_Pressed hasn't
            // yet cleared it. A double tap on a different slot than the first press doesn't match
            // and does nothing.
            if (string.Equals(pickupHandledItemName, itemName) && GameMgr.IsItemAcquired(itemName) && GameMgr.GetItemConsumeCount(itemName) > 0)
            {
                if (!string.IsNullOrEmpty(GameMgr.Message))
                {
                    GameMgr.Message = null;
                }

                // ダブルタップ判定後なので GameMgr.CurrentSelectedItemName を変更しないよう、OnItemSelectRequired の引数に itemName を指定して呼び出す
                GameMgr.OnItemSelectRequired(itemName);
                // Selection is requested before pickup so the picked-up item is also the selected
                // one.
                GameMgr.OnItemPickupRequired(itemName);

                // ピックアップしたのでハンドル済みアイテム名をクリア
                pickupHandledItemName = null;
            }
        }

        /// <summary>
        /// A null name invalidates every item canvas. A known name invalidates only its slot.
        /// Calling with a name that isn't in the array does nothing unless isUpdateListStatus is
        /// set.
        /// </summary>
        private void updateItemImage(string itemName, bool isUpdateListStatus)
        {
            if (itemName == null)
            {
                foreach (GameItemCanvasView itemImage in itemImageList)
                {
                    itemImage.InvalidateSurface();
                }
            }

            // Array.IndexOf returns -1 for a name that isn't found, and that skips the single-slot
            // redraw.
            int idx = Array.IndexOf<string>(GameMgr.ItemNameArrayOrderByAcquiredIndex, itemName);
            if (idx >= 0)
            {
                itemImageList[idx].InvalidateSurface();
            }

            if (isUpdateListStatus)
            {
                updateItemListStatus();
            }
        }

        /// <summary>
        /// Every slot gets one of four looks: selected, acquired and usable, acquired but used up
        /// (consume count 0), or not acquired. The three control lists are indexed in parallel with
        /// the name array.
        /// </summary>
        private void updateItemListStatus()
        {
            for (int i = 0; i < GameMgr.ItemNameArrayOrderByAcquiredIndex.Length; i++)
            {
                string itemName = GameMgr.ItemNameArrayOrderByAcquiredIndex[i];
                // The selected check comes first, so a selected item keeps the selected border
                // even if its consume count has reached zero.
                if (itemName.Equals(GameMgr.CurrentSelectedItemName))
                {
                    itemImageList[i].Opacity = ITEM_IMAGE_SELECTABLE_OPACITY;
                    itemImageList[i].IsVisible = true;
                    itemInnerList[i].BackgroundColor = ITEM_ACQUIRED_INNER_COLOR;
                    itemBorderList[i].BackgroundColor = ITEM_SELECTED_BORDER_COLOR;
                    itemUnitList[i].BackgroundColor = ITEM_SELECTED_BORDER_COLOR;
                }
                else
                {
                    if (GameMgr.IsItemAcquired(itemName))
                    {
                        if (GameMgr.GetItemConsumeCount(itemName) > 0)
                        {
                            itemImageList[i].Opacity = ITEM_IMAGE_SELECTABLE_OPACITY;
                            itemBorderList[i].BackgroundColor = ITEM_UNSELECTED_BORDER_COLOR;
                        }
                        else
                        {
                            itemImageList[i].Opacity = ITEM_IMAGE_UNSELECTABLE_OPACITY;
                            itemBorderList[i].BackgroundColor = ITEM_UNSELECTABLE_BORDER_COLOR;
                        }
                        itemImageList[i].IsVisible = true;
                        itemInnerList[i].BackgroundColor = ITEM_ACQUIRED_INNER_COLOR;
                        itemUnitList[i].BackgroundColor = ITEM_DEFAULT_BACKGROUND_COLOR;
                    }
                    else
                    {
                        // An unacquired slot hides its image and uses the unacquired colour for
                        // both its inner and border areas, so it shows as an empty block.
                        itemImageList[i].IsVisible = false;
                        itemInnerList[i].BackgroundColor = ITEM_UNACQUIRED_INNER_COLOR;
                        itemBorderList[i].BackgroundColor = ITEM_UNACQUIRED_INNER_COLOR;
                        itemUnitList[i].BackgroundColor = ITEM_UNSELECTED_BORDER_COLOR;
                    }
                }
            }
        }
        #endregion

        #region 魔導脱出ゲームMP002 その他
        /// <summary>
        /// The page references are dropped here, but pushPageHandled is not reset in this method.
        /// </summary>
        public void clearPushedPageInfo()
        {
            menuPage = null;
            memoPage = null;
        }

        /// <summary>
        /// Data from open modal pages is saved first, then the auto-save file is written. The
        /// auto-save only happens when isAutoSaveEnabled is set.
        /// </summary>
        public void AutoDataSave()
        {
            if (menuPage != null)
            {
                menuPage.SaveEnvironmentData();
            }
            if (memoPage != null)
            {
                memoPage.SaveCurrentPageMemo();
            }
            if (isAutoSaveEnabled)
            {
                GameMgr.SavePlayingData(Constants.AUTODATA_FILENAME, null, false);
            }
        }

        /// <summary>
        /// The image space is IMAGE_PX_WIDTH by IMAGE_PX_HEIGHT. It is scaled uniformly to fit the
        /// view and centred along the spare axis, and the resulting Expand and PacOrigin values are
        /// stored on the view for ToSKRect to map image coordinates.
        /// </summary>
        private void drawBitmapToCanvas(GameCanvasView canvasView, SKCanvas canvas, GameResourceParam baseRes, GameResourceParam[] layerResList)
        {
            double viewWidth = canvasView.Width;
            double viewHeight = canvasView.Height;
            // On Android and iOS the canvas's device clip bounds are used instead of the view's
            // layout Width and Height.
            if (Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.Android || Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.iOS)
            {
                viewWidth = canvas.DeviceClipBounds.Width;
                viewHeight = canvas.DeviceClipBounds.Height;
            }

            Assembly assembly = this.GetType().GetTypeInfo().Assembly;

            double expandWidth = (float)viewWidth / (float)Constants.IMAGE_PX_WIDTH;
            double expandHeight = (float)viewHeight / (float)Constants.IMAGE_PX_HEIGHT;
            // The smaller ratio wins so the whole image fits. For example, a 1000x500 view with a
            // 500x500 image size gives ratios 2 and 1, so Expand is 1, PacOriginX is 1000/2 -
            // 500*1/2 = 250 and PacOriginY is 0.
            if (expandWidth > expandHeight)
            {
                canvasView.Expand = expandHeight;
                canvasView.PacOriginX = (float)viewWidth / 2 - (Constants.IMAGE_PX_WIDTH * canvasView.Expand) / 2;
                canvasView.PacOriginY = 0;
            }
            else
            {
                canvasView.Expand = expandWidth;
                canvasView.PacOriginX = 0;
                canvasView.PacOriginY = (float)viewHeight / 2 - (Constants.IMAGE_PX_HEIGHT * canvasView.Expand) / 2;
            }

            IGameSystemInfo info = DependencyService.Get<IGameSystemInfo>(DependencyFetchTarget.GlobalInstance);
            // The DPI scale is applied to the canvas before any bitmap is drawn, so every
            // rectangle from ToSKRect is multiplied by it.
            canvas.Scale((float)info.GetDpiScale());

            // The base image always fills the whole image area. A null base draws only the layers.
            if (baseRes != null)
            {
                string baseResourcePath = baseRes.Uri;
                using (Stream stream = assembly.GetManifestResourceStream(baseResourcePath))
                {
                    using (var skManagedStream = new SKManagedStream(stream))
                    using (SKBitmap bitmap = SKBitmap.Decode(skManagedStream))
                    {
                        canvas.DrawBitmap(bitmap, new GameImageRect { X = 0f, Y = 0f, Width = (float)Constants.IMAGE_PX_WIDTH, Height = (float)Constants.IMAGE_PX_HEIGHT }.ToSKRect(canvasView));
                    }
                }
            }

            // Layers are drawn in array order after the base, so later entries paint over earlier
            // ones. A layer without an ImageRect covers the full image area.
            foreach (GameResourceParam layerRes in layerResList)
            {
                string layerResourcePath = layerRes.Uri;
                // The Uri is used as an embedded resource name in this page's assembly. Each
                // bitmap is decoded on every paint and disposed right after drawing.
                using (Stream stream = assembly.GetManifestResourceStream(layerResourcePath))
                {
                    using (var skManagedStream = new SKManagedStream(stream))
                    using (SKBitmap bitmap = SKBitmap.Decode(skManagedStream))
                    {
                        canvas.DrawBitmap(bitmap, (layerRes.ImageRect == null) ? new GameImageRect { X = 0f, Y = 0f, Width = (float)Constants.IMAGE_PX_WIDTH, Height = (float)Constants.IMAGE_PX_HEIGHT }.ToSKRect(canvasView) : layerRes.ImageRect.ToSKRect(canvasView));
                    }
                }
            }
        }

        private void updateDisplayFontSize()
        {
            // Before layout the frame width is negative, so sizing is skipped until a real width
            // is known.
            if (SelectedItemFrame.Width < 0d)
            {
                return;
            }

            // The frame width is split by the longer of the title and the current item's display
            // name, then multiplied by the culture factor. For example, width 300, longest text 10
            // characters and factor 1.8 give a font size of 54.
            SelectedItemLabel.FontSize = (SelectedItemFrame.Width / Math.Max(SELECTED_ITEM_LABEL_TITLE.Length, GameMgr.CurrentSelectedItemDisplayName.Length)) * getExpand();
            // The message font never drops below the platform's default label size, even when a
            // long item name shrinks the selected-item label.
            MainViewMessage.FontSize = Math.Max(SelectedItemLabel.FontSize, Device.GetNamedSize(NamedSize.Default, typeof(Label)));
        }

        /// <summary>
        /// 現在のカルチャー情報からフォントサイズ調整用の Expand 値を算出する
        /// </summary>
        /// <returns>Expand 値</returns>
        private double getExpand()
        {
            const string EXPAND_NONE_CULTURE_CODE = "ja";   // 「フォントサイズ調整が不要」と判断する際の比較対象の文字列
            const double EXPAND_NONE_VALUE = 1.0d;          // 「フォントサイズ調整が不要」の際の Expand 値
            const double EXPAND_DEFAULT_VALUE = 1.8d;       // とりあえずのデフォルト値（日本語向けフォントもしくは日本語以外向けフォントに調整する想定で 1.8）

            // Culture is checked in order: the app's resource culture, then the UI culture, then
            // the current culture. The first one that isn't null decides, and any name containing
            // the comparison string uses the no-adjustment value.
            if (AppResources.Culture != null)
            {
                return (AppResources.Culture.Name.Contains(EXPAND_NONE_CULTURE_CODE)) ? EXPAND_NONE_VALUE : EXPAND_DEFAULT_VALUE;
            }

            if (System.Globalization.CultureInfo.CurrentUICulture != null)
            {
                return (System.Globalization.CultureInfo.CurrentUICulture.Name.Contains(EXPAND_NONE_CULTURE_CODE)) ? EXPAND_NONE_VALUE : EXPAND_DEFAULT_VALUE;
            }

            if (CultureInfo.CurrentCulture != null)
            {
                return (CultureInfo.CurrentCulture.Name.Contains(EXPAND_NONE_CULTURE_CODE)) ? EXPAND_NONE_VALUE : EXPAND_DEFAULT_VALUE;
            }

            return EXPAND_DEFAULT_VALUE;
        }

        /// <summary>
        /// The environment file is read from local storage as UTF-8 text and deserialized as
        /// EnvironmentData. Its sound settings are copied into GameMgr, and its timeout goes into
        /// DoubleTapTimeoutMs.
        /// </summary>
        private void loadEnvironmentData(string fileName, string key)
        {
            try
            {
                IFolder localStorage = new Plugin.NetStandardStorage.Implementations.FileSystem().LocalStorage;
                // If the file doesn't exist, nothing is loaded and the current values stay as they
                // are.
                if (localStorage.CheckFileExists(Constants.ENV_FILENAME))
                {
                    string saveData;
                    using (var reader = new StreamReader(localStorage.GetFile(Constants.ENV_FILENAME).Open(FileAccess.Read), Encoding.UTF8))
                    {
                        saveData = reader.ReadToEnd();
                    }
                    var serializer = new XmlSerializer(typeof(EnvironmentData));
                    using (var sr = new StringReader(saveData))
                    {
                        EnvironmentData data = serializer.Deserialize(sr) as EnvironmentData;
                        // If the result isn't EnvironmentData, nothing is applied. Any exception
                        // from reading or parsing is caught below, which also leaves the current
                        // values unchanged.
                        if (data != null)
                        {
                            GameMgr.IsBgmMuted = data.IsBgmMuted;
                            GameMgr.BgmVolume = data.BgmVolume;
                            GameMgr.IsSeMuted = data.IsSeMuted;
                            GameMgr.SeVolume = data.SeVolume;
                            DoubleTapTimeoutMs = data.DoubleTapTimeoutMs;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion
    }
    #endregion
}

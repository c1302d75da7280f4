/*
 * Builds the game's main screen and wires it to a GameManager that drives play. The constructor
 * reads three embedded XML files (scenario, resource list, hint messages), creates the GameManager
 * from them, and subscribes page handlers and lambdas to its events. It then builds one item slot
 * per Constants.MAX_ITEM_NUM inside a scroll view and hooks press, release and double-tap gestures
 * to each slot. A set of page flags (save, reset, item buttons, auto save) is turned on by a new
 * game or a successful load and off by the ending or a reset. The constructor finishes in the
 * reset state and then loads environment data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml.Serialization;
using Plugin.NetStandardStorage.Abstractions.Interfaces;
using Plugin.NetStandardStorage.Abstractions.Types;
using Plugin.NetStandardStorage.Implementations;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using EscapeGameFrameWork2;
using EscapeGameFrameWork2.Scenario;
using EscapeGameFrameWork2.CustomControl;
using EscapeGameFrameWork2.Resource;
using EscapeGameFrameWork2.Event;
using EscapeGameFrameWork2.Hint;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FenteBex.Resources;
using System.Windows.Input;

namespace FenteBex
{
    public partial class MainPage : ContentPage
    {
        /// <summary>
        /// Wraps the localized title as " = title = "; it becomes the first line of the
        /// selected-item label's format string built in the constructor.
        /// </summary>
        private readonly string SELECTED_ITEM_LABEL_TITLE = string.Format(" = {0} = ", AppResources.SelectedItemLabelTitle);

        /// <summary>
        /// Margins of an item slot's inner view; the constructor starts each slot with the 4-unit
        /// margin on the inner view and the 1-unit margin on the border view around it.
        /// </summary>
        private readonly Thickness ITEM_UNSELECTED_INNER_MARGIN = new Thickness(1);
        private readonly Thickness ITEM_SELECTED_INNER_MARGIN = new Thickness(4);
        /// <summary>
        /// Colors for the nested slot views: the inner fill tells acquired from unacquired, and the
        /// outer unit's color marks selected, unselected or unselectable.
        /// </summary>
        private readonly Color ITEM_UNACQUIRED_INNER_COLOR = Color.Silver;
        private readonly Color ITEM_ACQUIRED_INNER_COLOR = Color.Black;
        private readonly Color ITEM_UNSELECTED_BORDER_COLOR = Color.White;
        private readonly Color ITEM_SELECTED_BORDER_COLOR = Color.Red;
        private readonly Color ITEM_UNSELECTABLE_BORDER_COLOR = Color.Black;
        private readonly Color ITEM_DEFAULT_BACKGROUND_COLOR = Color.Black;

        /// <summary>
        /// Opacities for item images and the main image; 0.2 and 0.8 dim the unselectable or
        /// inactive state against a full 1.0.
        /// </summary>
        private readonly double ITEM_IMAGE_SELECTABLE_OPACITY = 1.0;
        private readonly double ITEM_IMAGE_UNSELECTABLE_OPACITY = 0.2;
        private readonly double MAIN_IMAGE_ACTIVE_OPACITY = 1.0;
        private readonly double MAIN_IMAGE_INACTIVE_OPACITY = 0.8;

        /// <summary>
        /// Both start at -1, a value no laid-out width or height can have.
        /// </summary>
        private double prevWidth = -1;
        private double prevHeight = -1;

        /// <summary>
        /// Created once in the constructor; all game events handled on this page come from this
        /// instance, and several views use it as their BindingContext.
        /// </summary>
        public GameManager GameMgr { get; private set; }

        // The views that InitializeComponent builds.
        private GameMainCanvasView MainView;
        private Label MainViewMessage;
        private Label SelectedItemLabel;
        private Frame SelectedItemFrame;
        private ScrollView ItemScrollView;
        private GameAdView AdView;
        private Frame CloseButton, CloseButtonInner;
        private Image CloseButtonImage;
        private Frame UpButton, UpButtonInner;
        private Image UpButtonImage;
        private Frame LeftButton, LeftButtonInner;
        private Image LeftButtonImage;
        private Frame RightButton, RightButtonInner;
        private Image RightButtonImage;
        private Frame DownButtonStart, DownButtonStartInner;
        private Image DownButtonStartImage;
        private Frame DownButtonCenter, DownButtonCenterInner;
        private Image DownButtonCenterImage;
        private Frame DownButtonEnd, DownButtonEndInner;
        private Image DownButtonEndImage;
        private Frame MemoButton, MemoButtonInner;
        private Image MemoButtonImage;
        private Frame MenuButton, MenuButtonInner;
        private Image MenuButtonImage;
        private Frame HintButton, HintButtonInner;
        private Image HintButtonImage;

        // Page state: game buttons, saving and the modal pages pushed from here.
        private bool itemButtonOperate;
        private bool isSaveEnabled;
        private bool isResetEnabled;
        private bool isAutoSaveEnabled;
        /// <summary>
        /// Cleared by the ModalPopped handler each time a modal page is popped.
        /// </summary>
        private bool pushPageHandled;
        /// <summary>
        /// Settable from outside this page; the ModalPopped handler runs a full reset when it is
        /// true and then clears it, so one request resets once.
        /// </summary>
        public bool IsResetReserved { get; set; }
        private MenuPage menuPage;
        private MemoPage memoPage;
        /// <summary>
        /// Name of the last item handled by a pickup; kept between events.
        /// </summary>
        private string pickupHandledItemName;
        /// <summary>
        /// Four parallel lists with one entry per item slot, filled in slot order, so index i in
        /// each list is the same slot whose gesture parameter is i.ToString().
        /// </summary>
        private List<ContentView> itemUnitList;
        private List<ContentView> itemBorderList;
        private List<ContentView> itemInnerList;
        private List<GameItemCanvasView> itemImageList;

        // The double-tap timeout of the item slots and the menu stepper's range.
        public double DoubleTapTimeoutMs { get; set; } = 300;
        /// <summary>
        /// From 100 to 1000 in steps of 50 gives 19 values; the default 300 sits four steps above
        /// the minimum.
        /// </summary>
        public double MinDoubleTapTimeoutMs { get; } = 100;
        public double MaxDoubleTapTimeoutMs { get; } = 1000;
        public double IncDoubleTapTimeoutMs { get; } = 50;
        public int CurrentSelectedMemoPageIndex { get; set; } = 0;

        private ICommand closeButton_Pressed, closeButton_Released, upButton_Pressed, upButton_Released;
        private ICommand downButton_Pressed, downButton_Released, leftButton_Pressed, leftButton_Released;
        private ICommand rightButton_Pressed, rightButton_Released, memoButton_Pressed, memoButton_Released;
        private ICommand menuButton_Pressed, menuButton_Released, hintButton_Pressed, hintButton_Released;
        private ICommand itemButton_Pressed, itemButton_Released;

        /// <summary>
        /// Order matters: views must exist before gestures and bindings attach, GameMgr must exist
        /// before its events are subscribed, and the event handlers must be in place before
        /// OnResetRequired and loadEnvironmentData run at the end.
        /// </summary>
        public MainPage()
        {
            // Assigns the view fields used by every following step; touching them earlier would
            // dereference null.
            InitializeComponent();

            // Hides the navigation bar when this page is hosted in a NavigationPage.
            NavigationPage.SetHasNavigationBar(this, false);

            // iOS gets plain tap recognizers that call the Clicked handlers; other platforms get
            // separate pressed and released recognizers carrying commands.
            if (Device.RuntimePlatform == Device.iOS)
            {
                var pressRcgnz = new TapGestureRecognizer();
                pressRcgnz.Tapped += CloseButton_Clicked;
                CloseButton.GestureRecognizers.Add(pressRcgnz);

                pressRcgnz = new TapGestureRecognizer();
                pressRcgnz.Tapped += UpButton_Clicked;
                UpButton.GestureRecognizers.Add(pressRcgnz);

                // One recognizer instance is shared by the three down buttons, so a tap on any of
                // them calls DownButton_Clicked.
                pressRcgnz = new TapGestureRecognizer();
                pressRcgnz.Tapped += DownButton_Clicked;
                DownButtonStart.GestureRecognizers.Add(pressRcgnz);
                DownButtonCenter.GestureRecognizers.Add(pressRcgnz);
                DownButtonEnd.GestureRecognizers.Add(pressRcgnz);

                pressRcgnz = new TapGestureRecognizer();
                pressRcgnz.Tapped += LeftButton_Clicked;
                LeftButton.GestureRecognizers.Add(pressRcgnz);

                pressRcgnz = new TapGestureRecognizer();
                pressRcgnz.Tapped += RightButton_Clicked;
                RightButton.GestureRecognizers.Add(pressRcgnz);

                pressRcgnz = new TapGestureRecognizer();
                pressRcgnz.Tapped += MemoButton_Clicked;
                MemoButton.GestureRecognizers.Add(pressRcgnz);

                pressRcgnz = new TapGestureRecognizer();
                pressRcgnz.Tapped += MenuButton_Clicked;
                MenuButton.GestureRecognizers.Add(pressRcgnz);

                pressRcgnz = new TapGestureRecognizer();
                pressRcgnz.Tapped += HintButton_Clicked;
                HintButton.GestureRecognizers.Add(pressRcgnz);
            }
            else
            {
                // Each button gets a pressed and a released recognizer, so the commands see both
                // edges of a touch rather than a single tap.
                CloseButton.GestureRecognizers.Add(new GamePressedGestureRecognizer() { Command = CloseButton_Pressed });
                CloseButton.GestureRecognizers.Add(new GameReleasedGestureRecognizer() { Command = CloseButton_Released });
                UpButton.GestureRecognizers.Add(new GamePressedGestureRecognizer() { Command = UpButton_Pressed });
                UpButton.GestureRecognizers.Add(new GameReleasedGestureRecognizer() { Command = UpButton_Released });
                // The three down buttons all use the same pair of down commands, so they behave as
                // one wide button.
                DownButtonStart.GestureRecognizers.Add(new GamePressedGestureRecognizer() { Command = DownButton_Pressed });
                DownButtonStart.GestureRecognizers.Add(new GameReleasedGestureRecognizer() { Command = DownButton_Released });
                DownButtonEnd.GestureRecognizers.Add(new GamePressedGestureRecognizer() { Command = DownButton_Pressed });
                DownButtonEnd.GestureRecognizers.Add(new GameReleasedGestureRecognizer() { Command = DownButton_Released });
                DownButtonCenter.GestureRecognizers.Add(new GamePressedGestureRecognizer() { Command = DownButton_Pressed });
                DownButtonCenter.GestureRecognizers.Add(new GameReleasedGestureRecognizer() { Command = DownButton_Released });
                LeftButton.GestureRecognizers.Add(new GamePressedGestureRecognizer() { Command = LeftButton_Pressed });
                LeftButton.GestureRecognizers.Add(new GameReleasedGestureRecognizer() { Command = LeftButton_Released });
                RightButton.GestureRecognizers.Add(new GamePressedGestureRecognizer() { Command = RightButton_Pressed });
                RightButton.GestureRecognizers.Add(new GameReleasedGestureRecognizer() { Command = RightButton_Released });
                MemoButton.GestureRecognizers.Add(new GamePressedGestureRecognizer() { Command = MemoButton_Pressed });
                MemoButton.GestureRecognizers.Add(new GameReleasedGestureRecognizer() { Command = MemoButton_Released });
                MenuButton.GestureRecognizers.Add(new GamePressedGestureRecognizer() { Command = MenuButton_Pressed });
                MenuButton.GestureRecognizers.Add(new GameReleasedGestureRecognizer() { Command = MenuButton_Released });
                HintButton.GestureRecognizers.Add(new GamePressedGestureRecognizer() { Command = HintButton_Pressed });
                HintButton.GestureRecognizers.Add(new GameReleasedGestureRecognizer() { Command = HintButton_Released });
            }
            
            // The page's assembly holds every embedded resource read below, including the icon
            // images.
            var assembly = typeof(MainPage).GetTypeInfo().Assembly;
            GameScenario gs;
            // If no embedded resource has this name the stream is null and the StreamReader
            // constructor throws, so the page cannot be built without the scenario.
            using (Stream scnStream = assembly.GetManifestResourceStream(AppResources.GameScenarioFilepath)) {
                using (StreamReader scnSr = new StreamReader(scnStream)) {
                    XmlSerializer scnDz = new XmlSerializer(typeof(GameScenario));
                    gs = (GameScenario)scnDz.Deserialize(scnSr);
                }
            }

            // Only image entries are kept in this dictionary, keyed by Name; Dictionary.Add throws
            // on a duplicate name. Sound entries go straight to the audio player instead.
            Dictionary<string, GameResourceParam> gameResourceParam = new Dictionary<string, GameResourceParam>();
            IGameAudioPlayer audioPlayer = DependencyService.Get<IGameAudioPlayer>();
            // Initialized before the loop because the loop hands sound resources to it.
            audioPlayer.Initialize();
            using (Stream resStream = assembly.GetManifestResourceStream(Constants.GAMERESOURCE_FILEPATH)) {
                using (StreamReader resSr = new StreamReader(resStream)) {
                    XmlSerializer resDz = new XmlSerializer(typeof(List<GameResourceParam>));
                    List<GameResourceParam> resDataList = (List<GameResourceParam>)resDz.Deserialize(resSr);
                    foreach (var item in resDataList) {
                        switch (item.Type) {
                            case GameResourceType.Image:
                                gameResourceParam.Add(item.Name, item);
                                break;
                            case GameResourceType.Bgm:
                                // Background music is registered by its Uri alone, while sound
                                // effects are registered under their Name so they can be played by
                                // name later.
                                audioPlayer.PrepareBgmResource(item.Uri);
                                break;
                            case GameResourceType.Se:
                                audioPlayer.PrepareSeResource(item.Name, item.Uri);
                                break;
                        }
                    }
                }
            }

            List<GameHintParam> gameHintParam;
            using (Stream msgStream = assembly.GetManifestResourceStream(AppResources.GameHintMessageFilepath)) {
                using (StreamReader msgSr = new StreamReader(msgStream)) {
                    XmlSerializer msgDz = new XmlSerializer(typeof(List<GameHintParam>));
                    gameHintParam = (List<GameHintParam>)msgDz.Deserialize(msgSr);
                }
            }
            // The language code and the scenario, image, audio and hint data are all passed in at
            // once; GameMgr owns them from here on.
            GameMgr = new GameManager(
                AppResources.LangCd,
                gs,
                gameResourceParam,
                audioPlayer,
                gameHintParam);
            // Subscribed before any load or start can raise these events.
            GameMgr.ActiveEntityUpdated += this.onActiveEntityUpdated;
            GameMgr.ItemAcquired += this.onItemAcquired;
            GameMgr.ItemSelected += this.onItemSelected;
            GameMgr.ItemPickuped += this.onItemPickuped;
            GameMgr.ItemConsumed += this.onItemConsumed;
            GameMgr.ItemStatusUpdated += this.onItemStatusUpdated;
            GameMgr.LocationStatusUpdated += this.onLocationStatusUpdated;
            GameMgr.MessageUpdated += this.onMessageUpdated;
            // Image info for slots whose item has not been acquired yet, built from the constant
            // name and Uri.
            GameMgr.ItemNotAcquireImageInfo = new GameResourceParam()
            {
                Type = GameResourceType.Image,
                Name = Constants.ITEM_NOT_ACQUIRED_IMAGE_NAME,
                Uri = Constants.ITEM_NOT_ACQUIRED_IMAGE_URI
            };
                
            // Called after a saved game loads: shows the message, redraws the main view and every
            // item slot, restarts the music and enables saving, reset, item buttons and auto save.
            GameMgr.DataLoadCompleted += (s, e) =>
            {
                GameMgr.Message = AppResources.LoadCompletedText;
                MainView.InvalidateSurface();
                this.updateItemImage(null, true);
                GameMgr.PlayBgm();
                HintButton.IsVisible = true;
                // The memo button is shown only on iOS and Android and hidden on every other
                // platform.
                if (Device.RuntimePlatform == Device.iOS || Device.RuntimePlatform == Device.Android) {
                    MemoButton.IsVisible = true;
                } else {
                    MemoButton.IsVisible = false;
                }
                isSaveEnabled = true;
                isResetEnabled = true;
                itemButtonOperate = true;
                isAutoSaveEnabled = true;
            };
            // A missing save file gets its own message; any other failure result shows the generic
            // failure text.
            GameMgr.DataLoadFailed += (s, e) =>
            {
                if (e.Result == GameDataEventArgs.OpeResult.FILE_NO_EXISTS) {
                    GameMgr.Message = AppResources.LoadDataNotExistText;
                } else {
                    GameMgr.Message = AppResources.LoadFailedText;
                }
                MainView.InvalidateSurface();
            };
            // Save results only change the message and redraw the main view; no flags change.
            GameMgr.DataSaveCompleted += (s, e) =>
            {
                GameMgr.Message = AppResources.SaveCompletedText;
                MainView.InvalidateSurface();
            };
            GameMgr.DataSaveFailed += (s, e) =>
            {
                GameMgr.Message = AppResources.SaveFailedText;
                MainView.InvalidateSurface();
            };
            // The start dialog lists "new game" always, and each resume option only when its file
            // exists in local storage: "FenteBex.adt" for the auto save point and "FenteBex.dat"
            // for the manual one. These names must match those passed to LoadPlayingData below.
            GameMgr.Started += async (s, e) =>
            {
                List<string> actionSheetOptions = new List<string>
                {
                    AppResources.StartActionNewButtonLabel
                };

                // A new FileSystem is created on each start just to check for the two save files.
                IFileSystem fileSystem = new FileSystem();
                if (fileSystem.LocalStorage.CheckFileExists(Constants.AUTODATA_FILENAME)) {
                    actionSheetOptions.Add(AppResources.StartActionAutoSavePointButtonLabel);
                }

                if (fileSystem.LocalStorage.CheckFileExists(Constants.DATA_FILENAME)) {
                    actionSheetOptions.Add(AppResources.StartActionManualSavePointButtonLabel);
                }

                // The cancel label or a dismissed sheet matches none of the branches below, so the
                // game stays in the reset state with buttons hidden.
                string selectAction = await DisplayActionSheet(
                    AppResources.StartActionSheetTitle,
                    AppResources.CancelText, null,
                    actionSheetOptions.ToArray()
                );
                if (string.Equals(selectAction, AppResources.StartActionNewButtonLabel)) {
                    GameMgr.PlayBgm();
                    HintButton.IsVisible = true;
                    if (Device.RuntimePlatform == Device.iOS || Device.RuntimePlatform == Device.Android) {
                        MemoButton.IsVisible = true;
                    } else {
                        MemoButton.IsVisible = false;
                    }
                    isSaveEnabled = true;
                    isResetEnabled = true;
                    itemButtonOperate = true;
                    // Moves to the scenario's start location for a new game; isAutoSaveEnabled is
                    // set only after this call, so it is still false while the location updates.
                    GameMgr.UpdateCurrentLocation(e.NewStartLocationName);
                    isAutoSaveEnabled = true;
                } else if (string.Equals(selectAction, AppResources.StartActionAutoSavePointButtonLabel)) {
                    // The second argument is null; the outcome arrives through DataLoadCompleted
                    // or DataLoadFailed above.
                    GameMgr.LoadPlayingData(Constants.AUTODATA_FILENAME, null);
                } else if (string.Equals(selectAction, AppResources.StartActionManualSavePointButtonLabel)) {
                    GameMgr.LoadPlayingData(Constants.DATA_FILENAME, null);
                }
            };
            // On the ending, music stops, the ending sound plays, and saving, item buttons and
            // auto save turn off; isResetEnabled is left as it was.
            GameMgr.Ended += (s, e) =>
            {
                GameMgr.StopBgm();
                GameMgr.PlaySe(Constants.ENDING_SE);
                HintButton.IsVisible = false;
                MemoButton.IsVisible = false;
                isSaveEnabled = false;
                itemButtonOperate = false;
                isAutoSaveEnabled = false;
                // Returning false stops Device.StartTimer from repeating, so the review prompt is
                // shown once, two seconds after the ending.
                Device.StartTimer(TimeSpan.FromSeconds(2), () => {
                    var requireReview = DependencyService.Get<IRequireReview>();
                    requireReview.DialogTitle = AppResources.RequireReviewDialogTitle;
                    requireReview.DialogText = AppResources.RequireReviewDialogText;
                    requireReview.DialogOkLabel = AppResources.RequireReviewDialogOkLabel;
                    requireReview.DialogCancelLabel = AppResources.RequireReviewDialogCancelLabel;
                    requireReview.Execute();
                    return false;
                });
            };

            // Icons are loaded from embedded resources of the same assembly; the three down
            // buttons share one icon.
            MemoButtonImage.Source = ImageSource.FromResource("FenteBex.Resources.Memo_icon.png", assembly);
            MenuButtonImage.Source = ImageSource.FromResource("FenteBex.Resources.Menu_icon.png", assembly);
            HintButtonImage.Source = ImageSource.FromResource("FenteBex.Resources.Hint_icon.png", assembly);
            UpButtonImage.Source = ImageSource.FromResource("FenteBex.Resources.Up_icon.png", assembly);
            LeftButtonImage.Source = ImageSource.FromResource("FenteBex.Resources.Left_icon.png", assembly);
            RightButtonImage.Source = ImageSource.FromResource("FenteBex.Resources.Right_icon.png", assembly);
            DownButtonStartImage.Source = ImageSource.FromResource("FenteBex.Resources.Down_icon.png", assembly);
            DownButtonCenterImage.Source = ImageSource.FromResource("FenteBex.Resources.Down_icon.png", assembly);
            DownButtonEndImage.Source = ImageSource.FromResource("FenteBex.Resources.Down_icon.png", assembly);
            CloseButtonImage.Source = ImageSource.FromResource("FenteBex.Resources.Close_icon.png", assembly);

            // These views resolve any bindings they carry against GameMgr's properties.
            MainViewMessage.BindingContext = GameMgr;
            UpButton.BindingContext = GameMgr;
            DownButtonStart.BindingContext = GameMgr;
            DownButtonCenter.BindingContext = GameMgr;
            DownButtonEnd.BindingContext = GameMgr;
            LeftButton.BindingContext = GameMgr;
            RightButton.BindingContext = GameMgr;
            CloseButton.BindingContext = GameMgr;

            // The format is the title line, a newline, then {0}; for an item named Key the label
            // reads " = title = " and then "Key" on the next line.
            string bindingFormat = new StringBuilder(SELECTED_ITEM_LABEL_TITLE).Append(Environment.NewLine).Append("{0}").ToString();
            // Binds to GameMgr.CurrentSelectedItemDisplayName with no converter, so the label
            // refreshes whenever GameMgr reports that property changed.
            SelectedItemLabel.SetBinding(
                Label.TextProperty,
                new Binding(
                    "CurrentSelectedItemDisplayName",
                    BindingMode.Default,
                    null,
                    null,
                    bindingFormat,
                    GameMgr
                )
            );

            // A single star-width column with one star-height row per slot, so slots stack
            // vertically and share the height.
            var rootScrollGrid = new Grid() { RowSpacing = 3, ColumnSpacing = 3 };
            rootScrollGrid.ColumnDefinitions.Add(
                new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) }
            );
            this.itemUnitList = new List<ContentView>();
            this.itemBorderList = new List<ContentView>();
            this.itemInnerList = new List<ContentView>();
            this.itemImageList = new List<GameItemCanvasView>();
            
            // Each slot nests four views: the unit view, whose color acts as the border, the
            // border view, the inner view whose color shows acquisition, and the image canvas.
            for (int i = 0; i < Constants.MAX_ITEM_NUM; i++) {

                rootScrollGrid.RowDefinitions.Add(
                    new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) }
                );

                var itemImageView = new GameItemCanvasView { WidthRequest = Constants.IMAGE_PX_WIDTH, HeightRequest = Constants.IMAGE_PX_HEIGHT };
                itemImageView.VerticalOptions = LayoutOptions.CenterAndExpand;
                itemImageView.HorizontalOptions = LayoutOptions.CenterAndExpand;
                // Every slot's canvas uses the same paint handler.
                itemImageView.PaintSurface += this.ItemView_PaintSurfaceRequired;
                
                var itemInnerView = new ContentView();
                itemInnerView.VerticalOptions = LayoutOptions.CenterAndExpand;
                itemInnerView.HorizontalOptions = LayoutOptions.CenterAndExpand;
                itemInnerView.BackgroundColor = ITEM_UNACQUIRED_INNER_COLOR;
                // The inner view starts with the 4-unit margin and the border view with the 1-unit
                // margin, which sets the slot's initial frame thickness.
                itemInnerView.Margin = ITEM_SELECTED_INNER_MARGIN;
                itemInnerView.Content = itemImageView;

                var itemBorderView = new ContentView();
                itemBorderView.VerticalOptions = LayoutOptions.CenterAndExpand;
                itemBorderView.HorizontalOptions = LayoutOptions.CenterAndExpand;
                itemBorderView.BackgroundColor = ITEM_UNACQUIRED_INNER_COLOR;
                itemBorderView.Margin = ITEM_UNSELECTED_INNER_MARGIN;
                itemBorderView.Content = itemInnerView;

                var itemUnitView = new ContentView();
                itemUnitView.VerticalOptions = LayoutOptions.CenterAndExpand;
                itemUnitView.HorizontalOptions = LayoutOptions.CenterAndExpand;
                itemUnitView.BackgroundColor = ITEM_UNSELECTED_BORDER_COLOR;
                // The unit's height follows its own Width through the multiplier converter, with
                // IMAGE_PX_HEIGHT / IMAGE_PX_WIDTH as the factor, so slots keep the image
                // proportions as width changes.
                itemUnitView.SetBinding(
                    ContentView.HeightRequestProperty,
                    new Binding(
                        "Width",
                        BindingMode.Default,
                        new GameDoubleMultiplierConverter(),
                        Constants.IMAGE_PX_HEIGHT / Constants.IMAGE_PX_WIDTH,
                        null,
                        itemUnitView
                    )
                );
                itemUnitView.Content = itemBorderView;

                rootScrollGrid.Children.Add(itemUnitView, 0, i);

                // The same recognizer instance is attached to both the inner view and the image,
                // so a touch on either reports the slot index i as a string.
                GamePressedGestureRecognizer itemPressRcgnz = new GamePressedGestureRecognizer();
                itemPressRcgnz.Command = ItemButton_Pressed;
                itemPressRcgnz.CommandParameter = i.ToString();
                itemInnerView.GestureRecognizers.Add(itemPressRcgnz);
                itemImageView.GestureRecognizers.Add(itemPressRcgnz);
                
                GameReleasedGestureRecognizer itemReleaseRcgnz = new GameReleasedGestureRecognizer();
                itemReleaseRcgnz.Command = ItemButton_Released;
                itemReleaseRcgnz.CommandParameter = i.ToString();
                itemInnerView.GestureRecognizers.Add(itemReleaseRcgnz);
                itemImageView.GestureRecognizers.Add(itemReleaseRcgnz);

                // Double taps need two taps and also pass the slot index as a string, to
                // ItemButton_DoubleTapped.
                TapGestureRecognizer doubletapGstRcgnz = new TapGestureRecognizer();
                doubletapGstRcgnz.Command = new Command<String>(ItemButton_DoubleTapped);
                doubletapGstRcgnz.CommandParameter = i.ToString();
                doubletapGstRcgnz.NumberOfTapsRequired = 2;
                itemInnerView.GestureRecognizers.Add(doubletapGstRcgnz);
                itemImageView.GestureRecognizers.Add(doubletapGstRcgnz);

                this.itemUnitList.Add(itemUnitView);
                this.itemBorderList.Add(itemBorderView);
                this.itemInnerList.Add(itemInnerView);
                this.itemImageList.Add(itemImageView);

                // Requests the first paint of the empty slot through
                // ItemView_PaintSurfaceRequired.
                itemImageView.InvalidateSurface();
            }
            this.ItemScrollView.Content = rootScrollGrid;

            // Subscribed on the Application, so it runs whenever any modal page is popped, not
            // only pages pushed from here. Each pop refreshes the ad and clears pushPageHandled.
            Application.Current.ModalPopped += (s, e) =>
            {
                pushPageHandled = false;
                AdView.RefreshAd();
                if (IsResetReserved) {
                    // A reserved reset resets the game, stops the music, refreshes the item slots
                    // and disables every button flag, matching the state set at the end of the
                    // constructor.
                    GameMgr.OnResetRequired();
                    GameMgr.StopBgm();
                    this.updateItemListStatus();
                    HintButton.IsVisible = false;
                    MemoButton.IsVisible = false;
                    isSaveEnabled = false;
                    isResetEnabled = false;
                    itemButtonOperate = false;
                    isAutoSaveEnabled = false;
                    IsResetReserved = false;
                }
            };
            // The page starts in the reset state with hint and memo hidden and all actions off;
            // the start dialog or a successful load turns them on.
            GameMgr.OnResetRequired();
            HintButton.IsVisible = false;
            MemoButton.IsVisible = false;
            isSaveEnabled = false;
            isResetEnabled = false;
            itemButtonOperate = false;
            // Loaded last, keyed by this page's full type name, once the handlers and flags above
            // are in place.
            this.loadEnvironmentData(Constants.ENV_FILENAME, this.GetType().FullName);
        }
    }
}

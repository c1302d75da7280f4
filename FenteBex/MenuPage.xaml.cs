/*
 * Shows the settings and save/load menu that MainPage opens modally, and ties every control to
 * that page's game manager. The constructor sets resource texts, binds the audio controls, sets up
 * the double-tap stepper from MainPage's limits and attaches button handlers that ask for
 * confirmation, call the game manager and then pop the modal page. The data-load handler is
 * attached in OnAppearing and detached in OnDisappearing. OnDisappearing also writes the stepper
 * value back to MainPage and stores the audio and timeout settings as XML in local storage.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using EscapeGameFrameWork2;
using EscapeGameFrameWork2.Event;
using EscapeGameFrameWork2.Util;
using FenteBex.Resources;
using SkiaSharp;
using Plugin.NetStandardStorage;
using Plugin.NetStandardStorage.Implementations;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenteBex
{
    /// <summary>
    /// メニューページ
    /// </summary>
    public partial class MenuPage : ContentPage
    {
        /// <summary>
        /// メインページを保持しておくための参照です。
        /// メニューページは、ゲーム本体の制御を行っているメインページから呼ばれます。
        /// </summary>
        private MainPage backPage;

        /// <summary>
        /// Subscribed to the game manager only while this page is shown.
        /// </summary>
        private GameDataLoadCompletedEventHandler dataLoadCompleted;

        /// <summary>
        /// メニューページの要素を指定しないコンストラクタです。
        /// このメソッドは呼び出してはいけません。
        /// </summary>
        public MenuPage()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
        }

        /// <summary>
        /// メニューページを初期化を実施後のコンストラクタです。
        /// </summary>
        /// <param name="backPage">戻り先ページのメインページです。</param>
        /// <param name="isSaveEnabled">真の場合は、セーブボタンを使用可能状態にします。</param>
        /// <param name="isResetEnabled">真の場合は、リセットボタンを使用可能状態にします。</param>
        public MenuPage(MainPage backPage, bool isSaveEnabled, bool isResetEnabled)
        {

            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            // Every handler and both lifecycle overrides use this reference after construction
            // ends, so it must be set before any of them can run.
            this.backPage = backPage;

            // 国際化に対応するためテキストリソースを設定します。
            BgmLabel.Text = AppResources.BgmLabelText;
            BgmMuteLabel.Text = AppResources.BgmMuteLabelText;
            BgmVolumeLabel.Text = AppResources.BgmVolumeLabelText;
            SeLabel.Text = AppResources.SeLabelText;
            SeMuteLabel.Text = AppResources.SeMuteLabelText;
            SeVolumeLabel.Text = AppResources.SeVolumeLabelText;
            DetailSettingsLabel.Text = AppResources.DetailSettingsLabelText;
            DoubleTapTimeoutLabel.Text = AppResources.DoubleTapTimeoutLabelText;
            SaveButton.Text = AppResources.SaveButtonText;
            LoadButton.Text = AppResources.LoadButtonText;
            LoadFromAutoButton.Text = AppResources.LoadFromAutoButtonText;
            ResetButton.Text = AppResources.ResetButtonText;
            BackToMainButton.Text = AppResources.BackToMainButtonText;
            HowToPlayButton.Text = AppResources.HowToPlayButtonText;
            PrivacyPolicyButton.Text = AppResources.PrivacyPolicyButtonText;
            ThanksToButton.Text = AppResources.ThanksToButtonText;
            VersionLabel.Text = AppResources.VersionLabelText;
            CopyrightLabel.Text = AppResources.CopyrightLabelText;

            // データバインディングを設定します。
            BgmMuteSwitch.BindingContext = backPage.GameMgr;
            // The switches and sliders take their starting state from the game manager through
            // these contexts, so they show its current values before any handler is attached.
            BgmVolumeSlider.BindingContext = backPage.GameMgr;
            SeMuteSwitch.BindingContext = backPage.GameMgr;
            SeVolumeSlider.BindingContext = backPage.GameMgr;
            // The label's binding source is the stepper itself, so the formatted text follows each
            // step without an event handler.
            DoubleTapTimeoutValueLabel.SetBinding(Label.TextProperty, new Binding("Value", stringFormat: AppResources.DoubleTapTimeoutValueLabelStringFormat, source: DoubleTapTimeoutStepper));
            // Maximum is set before Minimum so a minimum above the stepper's default maximum is
            // not checked against the old range.
            DoubleTapTimeoutStepper.Maximum = backPage.MaxDoubleTapTimeoutMs;
            DoubleTapTimeoutStepper.Minimum = backPage.MinDoubleTapTimeoutMs;
            DoubleTapTimeoutStepper.Increment = backPage.IncDoubleTapTimeoutMs;
            // Value is assigned last so it is compared against the new limits rather than the
            // defaults.
            DoubleTapTimeoutStepper.Value = backPage.DoubleTapTimeoutMs;

            // アプリケーションのバージョン表記を取得して表示します。
            var gameSystemInfo = DependencyService.Get<IGameSystemInfo>();
            // The version text comes from the platform implementation of IGameSystemInfo that
            // DependencyService resolves.
            VersionStringLabel.Text = gameSystemInfo.GetAppVersionString();

            // ゲームデータ読込完了時に自身のフィールドを使用可能にします。
            dataLoadCompleted = (s, e) =>
            {
                // This re-enables the two buttons that the reset handler disables, once the game
                // manager reports that a load has finished.
                SaveButton.IsEnabled = true;
                ResetButton.IsEnabled = true;
            };

            // BGMのミュートスイッチがイベント発生したら、ボリューム情報も変更します。
            BgmMuteSwitch.Toggled += (s, e) => { BgmVolumeSlider.IsEnabled = !e.Value; };
            // Muting disables the matching slider: a switch turned on gives IsEnabled false.
            SeMuteSwitch.Toggled += (s, e) => { SeVolumeSlider.IsEnabled = !e.Value; };
            // The bindings above toggled the switches before these handlers were attached.
            BgmVolumeSlider.IsEnabled = !BgmMuteSwitch.IsToggled;
            // Both sliders are synced once by hand because the Toggled handlers did not see the
            // states set by the bindings.
            SeVolumeSlider.IsEnabled = !SeMuteSwitch.IsToggled;

            // 保存に関してクリックされた場合を記述しています。

            SaveButton.Clicked += async (s, e) =>
            {
                // DisplayAlert returns true only for the OK button, so Cancel leaves the menu open
                // and the data untouched.
                var result = await DisplayAlert(AppResources.ConfirmText, AppResources.SaveConfirmText,
                    AppResources.OkText, AppResources.CancelText);
                if (result)
                {
                    // This writes the file that the Load button reads and whose existence
                    // updateButtonEnabled checks.
                    backPage.GameMgr.SavePlayingData(Constants.DATA_FILENAME);
                    // ゲームデータを保存したら、メニューページを閉じます。
                    await Navigation.PopModalAsync();
                }
            };

            LoadButton.Clicked += async (s, e) =>
            {
                var result = await DisplayAlert(AppResources.ConfirmText, AppResources.LoadConfirmText,
                    AppResources.OkText, AppResources.CancelText);
                if (result)
                {
                    // Closing the page after loading runs OnDisappearing, so the current settings
                    // are saved as well.
                    backPage.GameMgr.LoadPlayingData(Constants.DATA_FILENAME);
                    // ゲームデータを読み込んだら、メニューページを閉じます。
                    await Navigation.PopModalAsync();
                }
            };
            LoadFromAutoButton.Clicked += async (s, e) =>
            {
                var result = await DisplayAlert(AppResources.ConfirmText, AppResources.AutoLoadConfirmText,
                    AppResources.OkText, AppResources.CancelText);
                if (result)
                {
                    // The auto-save file is only read here; this page never writes it.
                    backPage.GameMgr.LoadPlayingData(Constants.AUTODATA_FILENAME);
                    // ゲームデータを読み込んだら、メニューページを閉じます。
                    await Navigation.PopModalAsync();
                }
            };

            // リセットボタンをクリックした際の記述です。
            ResetButton.Clicked += async (s, e) =>
            {
                var result = await DisplayAlert(AppResources.ConfirmText, AppResources.ResetConfirmText,
                    AppResources.OkText, AppResources.CancelText);
                if (result)
                {
                    // メニュー表示を抜けますが、ゲームデータの取込は実施せずスルーします。
                    // 終了後にデータの初期化を行います。
                    backPage.IsResetReserved = true;
                    // The reset is not done here; MainPage sees the flag after the menu closes.
                    // Save and Reset stay disabled until a DataLoadCompleted event re-enables
                    // them.
                    SaveButton.IsEnabled = false;
                    ResetButton.IsEnabled = false;
                    await Navigation.PopModalAsync();
                }
            };

            HowToPlayButton.Clicked += (s, e) =>
            {
                var page = new WebViewPage(AppResources.HowToPlayFilepath);
                // The push is not awaited, so the handler returns at once; each info button opens
                // a WebViewPage on the file path taken from the resources.
                Navigation.PushModalAsync(page, true);
            };
            PrivacyPolicyButton.Clicked += (s, e) =>
            {
                var page = new WebViewPage(AppResources.PrivacyPolicyFilepath);
                // Same pattern as the how-to-play button, with the privacy policy path.
                Navigation.PushModalAsync(page, true);
            };
            ThanksToButton.Clicked += (s, e) =>
            {
                var page = new WebViewPage(AppResources.ThanksToFilepath);
                // Same pattern again, with the thanks page path.
                Navigation.PushModalAsync(page, true);
            };
            // 「戻る」をクリックされたら、メニューページを閉じます。
            BackToMainButton.Clicked += (s, e) => Navigation.PopModalAsync();

            // 利用可能ボタンを再設定します。
            updateButtonEnabled(isSaveEnabled, isResetEnabled);
        }

        /// <summary>
        /// This subscription pairs with the removal in OnDisappearing, so the handler only touches
        /// the buttons while the menu is shown.
        /// </summary>
        protected override void OnAppearing()
        {
            backPage.GameMgr.DataLoadCompleted += dataLoadCompleted;
        }

        /// <summary>
        /// メニューページが表示されなくなる時のイベントです。
        /// </summary>
        protected override void OnDisappearing()
        {
            // Detaching here keeps the game manager from holding and calling a handler on a page
            // that is no longer shown.
            backPage.GameMgr.DataLoadCompleted -= dataLoadCompleted;
            // The stepper value goes back to MainPage whenever the menu hides, whichever button
            // closed it.
            backPage.DoubleTapTimeoutMs = DoubleTapTimeoutStepper.Value;
            // Settings are saved on each hide, so Back and the load or save paths all persist the
            // current control values.
            SaveEnvironmentData();
        }

        /// <summary>
        /// ゲームの環境データを保存する処理です。
        /// XmlSerializerを利用してファイルに保存しています。
        /// </summary>
        public void SaveEnvironmentData()
        {
            // Any failure while creating, serializing or writing the file is caught and ignored,
            // so closing the menu goes on and the settings are simply not stored.
            try
            {
                var fileSystem = new FileSystem();
                // ReplaceExisting overwrites the previous settings file, so only the latest values
                // are kept.
                var environmentDataFile = fileSystem.LocalStorage.CreateFile(Constants.ENV_FILENAME, Plugin.NetStandardStorage.Abstractions.Types.CreationCollisionOption.ReplaceExisting);
                // The values are read from the controls, not from the game manager, so they match
                // what the user last saw.
                EnvironmentData environmentData = new EnvironmentData()
                {
                    IsBgmMuted = BgmMuteSwitch.IsToggled,
                    BgmVolume = BgmVolumeSlider.Value,
                    IsSeMuted = SeMuteSwitch.IsToggled,
                    SeVolume = SeVolumeSlider.Value,
                    DoubleTapTimeoutMs = DoubleTapTimeoutStepper.Value
                };
                // The object is first serialized into a string in memory and then written to the
                // file as a whole.
                var serializer = new XmlSerializer(typeof(EnvironmentData));
                using (StringWriter sw = new StringWriter())
                {
                    serializer.Serialize(sw, environmentData);
                    environmentDataFile.WriteAllText(sw.ToString());
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// save/resetボタンの利用可能状態、
        /// loadボタンの表示可能状態を制御します。
        /// </summary>
        /// <param name="isSaveEnabled">真の場合は、セーブボタンを使用可能状態にします。</param>
        /// <param name="isResetEnabled">真の場合は、リセットボタンを使用可能状態にします。</param>
        private void updateButtonEnabled(bool isSaveEnabled, bool isResetEnabled)
        {
            // The two flags come from the caller; the load buttons depend only on which files
            // exist.
            SaveButton.IsEnabled = isSaveEnabled;
            ResetButton.IsEnabled = isResetEnabled;
            // Before any save there is no data file, so Load stays disabled. Each check runs once,
            // when the page is built.
            LoadButton.IsEnabled = new FileSystem().LocalStorage.CheckFileExists(Constants.DATA_FILENAME);
            // The auto-load button follows the same rule, checking for the auto-save file instead.
            LoadFromAutoButton.IsEnabled = new FileSystem().LocalStorage.CheckFileExists(Constants.AUTODATA_FILENAME);
        }

    }
}

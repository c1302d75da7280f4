namespace FenteBex.Resources
{
    using System.Reflection;
    
    
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは ResGen または Visual Studio のようなツールを使用して StronglyTypedResourceBuilder
    // クラスから自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class AppResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AppResources() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("FenteBex.Resources.AppResources", typeof(AppResources).GetTypeInfo().Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースの現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   【自動保存データ読込】確認メッセージ文字列 に類似した型指定されたリソースを検索します。
        /// </summary>
        public static string AutoLoadConfirmText {
            get {
                return ResourceManager.GetString("AutoLoadConfirmText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   【バックトゥメイン】ボタン文字列 に類似した型指定されたリソースを検索します。
        /// </summary>
        public static string BackToMainButtonText {
            get {
                return ResourceManager.GetString("BackToMainButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   【BGM】ラベル文字列 に類似した型指定されたリソースを検索します。
        /// </summary>
        public static string BgmLabelText {
            get {
                return ResourceManager.GetString("BgmLabelText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   【BGMＯＮ／ＯＦＦ】スイッチラベル文字列 に類似した型指定されたリソースを検索します。
        /// </summary>
        public static string BgmMuteLabelText {
            get {
                return ResourceManager.GetString("BgmMuteLabelText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   【BGM音量】スライダーラベル文字列 に類似した型指定されたリソースを検索します。
        /// </summary>
        public static string BgmVolumeLabelText {
            get {
                return ResourceManager.GetString("BgmVolumeLabelText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   【キャンセル】ボタン文字列 に類似した型指定されたリソースを検索します。
        /// </summary>
        public static string CancelText {
            get {
                return ResourceManager.GetString("CancelText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   【とじる】ボタン文字列 に類似した型指定されたリソースを検索します。
        /// </summary>
        public static string CloseButtonText {
            get {
                return ResourceManager.GetString("CloseButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   【はい】ボタン文字列 に類似した型指定されたリソースを検索します。
        /// </summary>
        public static string ConfirmText {
            get {
                return ResourceManager.GetString("ConfirmText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   【著作権】ラベル文字列 に類似した型指定されたリソースを検索します。
        /// </summary>
        public static string CopyrightLabelText {
            get {
                return ResourceManager.GetString("CopyrightLabelText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   【より細かい指定をする場合（くわしく設定▼）】ラベル文字列 に類似した型指定されたリソースを検索します。
        /// </summary>
        public static string DetailSettingsLabelText {
            get {
                return ResourceManager.GetString("DetailSettingsLabelText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   【ダブルタップ時間】スライダーラベル文字列 に類似した型指定されたリソースを検索します。
        /// </summary>
        public static string DoubleTapTimeoutLabelText {
            get {
                return ResourceManager.GetString("DoubleTapTimeoutLabelText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ミリ秒 に類似した型指定されたリソースを検索します。
        /// </summary>
        public static string DoubleTapTimeoutValueLabelStringFormat {
            get {
                return ResourceManager.GetString("DoubleTapTimeoutValueLabelStringFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Resources/GameHints.xml に類似している型指定されたリソースを検索します。
        /// </summary>
        public static string GameHintMessageFilepath {
            get {
                return ResourceManager.GetString("GameHintMessageFilepath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Resources/GameResource.xml に類似している型指定されたリソースを検索します。
        /// </summary>
        public static string GameScenarioFilepath {
            get {
                return ResourceManager.GetString("GameScenarioFilepath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   【あそびかた】ボタン文字列 に類似した型指定されたリソースを検索します。
        /// </summary>
        public static string HowToPlayButtonText {
            get {
                return ResourceManager.GetString("HowToPlayButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Resources/HowToPlay_ja.html に類似している型指定されたリソースを検索します。
        /// </summary>
        public static string HowToPlayFilepath {
            get {
                return ResourceManager.GetString("HowToPlayFilepath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   【あそびかた】URL文字列 に類似している型指定されたリソースを検索します。
        /// </summary>
        public static string HowToPlayUrl {
            get {
                return ResourceManager.GetString("HowToPlayUrl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ja に類似している型指定されたリソースを検索します。
        /// </summary>
        public static string LangCd {
            get {
                return ResourceManager.GetString("LangCd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   【読込】ボタン文字列 に類似した型指定されたリソースを検索します。
        /// </summary>
        public static string LoadButtonText {
            get {
                return ResourceManager.GetString("LoadButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   【セーブデータを読込みました】文字列 に類似した型指定されたリソースを検索します。
        /// </summary>
        public static string LoadCompletedText {
            get {
                return ResourceManager.GetString("LoadCompletedText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   【セーブデータ読込】確認メッセージ文字列 に類似した型指定されたリソースを検索します。
        /// </summary>
        public static string LoadConfirmText {
            get {
                return ResourceManager.GetString("LoadConfirmText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   【データが保存されていません】文字列 に類似した型指定されたリソースを検索します。
        /// </summary>
        public static string LoadDataNotExistText {
            get {
                return ResourceManager.GetString("LoadDataNotExistText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   【データ読込に失敗しました】文字列 に類似した型指定されたリソースを検索します。
        /// </summary>
        public static string LoadFailedText {
            get {
                return ResourceManager.GetString("LoadFailedText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   【自動保存データから読込】ボタン文字列 に類似した型指定されたリソースを検索します。
        /// </summary>
        public static string LoadFromAutoButtonText {
            get {
                return ResourceManager.GetString("LoadFromAutoButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   【ＯＫ】ボタン文字列 に類似した型指定されたリソースを検索します。
        /// </summary>
        public static string OkText {
            get {
                return ResourceManager.GetString("OkText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   【プライバシーポリシー】ボタン文字列 に類似した型指定されたリソースを検索します。
        /// </summary>
        public static string PrivacyPolicyButtonText {
            get {
                return ResourceManager.GetString("PrivacyPolicyButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Resources/PrivacyPolicy_ja.html に類似している型指定されたリソースを検索します。
        /// </summary>
        public static string PrivacyPolicyFilepath {
            get {
                return ResourceManager.GetString("PrivacyPolicyFilepath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   【プライバシーポリシー】URL文字列 に類似している型指定されたリソースを検索します。
        /// </summary>
        public static string PrivacyPolicyUrl {
            get {
                return ResourceManager.GetString("PrivacyPolicyUrl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   【Cancel】ダイアログボタン文字列 に類似した型指定されたリソースを検索します。
        /// </summary>
        public static string RequireReviewDialogCancelLabel {
            get {
                return ResourceManager.GetString("RequireReviewDialogCancelLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   【レビューを書く】ダイアログボタン文字列 に類似した型指定されたリソースを検索します。
        /// </summary>
        public static string RequireReviewDialogOkLabel {
            get {
                return ResourceManager.GetString("RequireReviewDialogOkLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   【このアプリが気に入りましたら評価・レビューをお願いします！】テキスト文字列 に類似した型指定されたリソースを検索します。
        /// </summary>
        public static string RequireReviewDialogText {
            get {
                return ResourceManager.GetString("RequireReviewDialogText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   【アプリを評価する】タイトル文字列 に類似した型指定されたリソースを検索します。
        /// </summary>
        public static string RequireReviewDialogTitle {
            get {
                return ResourceManager.GetString("RequireReviewDialogTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   【リセット】ボタン文字列 に類似した型指定されたリソースを検索します。
        /// </summary>
        public static string ResetButtonText {
            get {
                return ResourceManager.GetString("ResetButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   【最初からやり直します（※保存中のセーブデータも消去されます）】確認メッセージ文字列 に類似した型指定されたリソースを検索します。
        /// </summary>
        public static string ResetConfirmText {
            get {
                return ResourceManager.GetString("ResetConfirmText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   【記録（セーブ）】ボタン文字列 に類似した型指定されたリソースを検索します。
        /// </summary>
        public static string SaveButtonText {
            get {
                return ResourceManager.GetString("SaveButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   【セーブデータが上書きされました】文字列 に類似した型指定されたリソースを検索します。
        /// </summary>
        public static string SaveCompletedText {
            get {
                return ResourceManager.GetString("SaveCompletedText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   【セーブデータ記録】確認メッセージ文字列 に類似した型指定されたリソースを検索します。
        /// </summary>
        public static string SaveConfirmText {
            get {
                return ResourceManager.GetString("SaveConfirmText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   【データ書込に失敗しました】文字列 に類似した型指定されたリソースを検索します。
        /// </summary>
        public static string SaveFailedText {
            get {
                return ResourceManager.GetString("SaveFailedText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   【ＳＥ】ラベル文字列 に類似した型指定されたリソースを検索します。
        /// </summary>
        public static string SeLabelText {
            get {
                return ResourceManager.GetString("SeLabelText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   【選択中にゴミ箱にいれる】説明タイトル文字列 に類似した型指定されたリソースを検索します。
        /// </summary>
        public static string SelectedItemLabelTitle {
            get {
                return ResourceManager.GetString("SelectedItemLabelTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   【ＳＥＯＮ／ＯＦＦ】スイッチラベル文字列 に類似した型指定されたリソースを検索します。
        /// </summary>
        public static string SeMuteLabelText {
            get {
                return ResourceManager.GetString("SeMuteLabelText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   【ＳＥ音量】スライダーラベル文字列 に類似した型指定されたリソースを検索します。
        /// </summary>
        public static string SeVolumeLabelText {
            get {
                return ResourceManager.GetString("SeVolumeLabelText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   【記録したところから やりなおす】アクションボタン文字列 に類似した型指定されたリソースを検索します。
        /// </summary>
        public static string StartActionAutoSavePointButtonLabel {
            get {
                return ResourceManager.GetString("StartActionAutoSavePointButtonLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   【最初から】アクションボタン文字列 に類似した型指定されたリソースを検索します。
        /// </summary>
        public static string StartActionManualSavePointButtonLabel {
            get {
                return ResourceManager.GetString("StartActionManualSavePointButtonLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   【記録をよみこんで やりなおす】アクションボタン文字列 に類似した型指定されたリソースを検索します。
        /// </summary>
        public static string StartActionNewButtonLabel {
            get {
                return ResourceManager.GetString("StartActionNewButtonLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   【どこから　はじめますか？】アクションシートタイトル文字列 に類似した型指定されたリソースを検索します。
        /// </summary>
        public static string StartActionSheetTitle {
            get {
                return ResourceManager.GetString("StartActionSheetTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   【このアプリが出来上がるまで】ボタン文字列 に類似した型指定されたリソースを検索します。
        /// </summary>
        public static string ThanksToButtonText {
            get {
                return ResourceManager.GetString("ThanksToButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Resources/ThanksTo_ja.html に類似している型指定されたリソースを検索します。
        /// </summary>
        public static string ThanksToFilepath {
            get {
                return ResourceManager.GetString("ThanksToFilepath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   【このアプリが出来上がるまで】URL文字列 に類似している型指定されたリソースを検索します。
        /// </summary>
        public static string ThanksToUrl {
            get {
                return ResourceManager.GetString("ThanksToUrl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   【Ver】ラベル文字列 に類似した型指定されたリソースを検索します。
        /// </summary>
        public static string VersionLabelText {
            get {
                return ResourceManager.GetString("VersionLabelText", resourceCulture);
            }
        }
    }
}

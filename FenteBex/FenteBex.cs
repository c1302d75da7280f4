/*
 * Handles the main page's game-data and lifecycle events, and converts game image rectangles into
 * SkiaSharp drawing coordinates. Load and save results set GameMgr.Message and then invalidate
 * MainView so the new text is redrawn. Starting, loading, ending and resetting the game each
 * toggle the shared page flags (isSaveEnabled, isResetEnabled, itemButtonOperate,
 * isAutoSaveEnabled) along with the hint and memo button visibility. The start handler lets the
 * player choose a new game or an existing save file. The modal-popped handler carries out a reset
 * that was reserved while another page was shown.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using EscapeGameFrameWork2.Event;
using EscapeGameFrameWork2.Resource;
using EscapeGameFrameWork2.CustomControl;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FenteBex.Resources;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Plugin.NetStandardStorage;

//追加
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace FenteBex
{
    /// <summary>
    ///  ゲームメインページのクラスです
    /// </summary>
    public partial class MainPage : ContentPage
    {
		/// <summary>
		/// ゲームデータ読み込み完了時の処理
		/// </summary>
		/// <param name="s">呼び出し元オブジェクト</param>
		/// <param name="e">イベントヘッダ</param>
		private void LoadCompletedDataHandler(object s, GameDataEventArgs e)
		{
            // Messageプロパティを更新
            GameMgr.Message = AppResources.LoadCompletedText;
            // メイン画面を更新
            MainView.InvalidateSurface();

            // アイテムリストの表示を更新
            updateItemImage(null, true);

            // BGMを再生
            GameMgr.PlayBgm();

            // ヒントボタンを表示
            HintButton.IsVisible = true;

            #region| プラットフォーム依存の処理を現在のアプリケーション実行環境毎に実施 |
            // The memo button is shown only on iOS and Android; every other runtime platform hides
            // it.
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    // メモボタンを表示
                    MemoButton.IsVisible = true;
                    break;
                case Device.Android:
                    // メモボタンを表示
                    MemoButton.IsVisible = true;
                    break;
                default:
                    // メモボタンを非表示
                    MemoButton.IsVisible = false;
                    break;
            }
            #endregion

            // ゲーム開始フラグON
            isSaveEnabled = true;
            // These flags are raised together here, as in the new-game branch of the start
            // handler, so a loaded game and a new game leave the page in the same playable state.
            isResetEnabled = true;
            itemButtonOperate = true;

            // 自動中断セーブフラグON
            isAutoSaveEnabled = true;
        }

		/// <summary>
		/// ゲームデータ読み込み失敗時の処理
		/// </summary>
		/// <param name="s">呼び出し元オブジェクト</param>
		/// <param name="e">読み込み失敗イベンヘッダ</param>
		private void LoadFailedDataHandler(object s, GameDataEventArgs e)
		{
            // Messageプロパティを更新
            // Saveデータがない場合にメッセージを表示
            if (e.Result == GameDataEventArgs.OpeResult.FILE_NO_EXISTS)
			{
				// A missing save file gets its own message, separate from the generic failure text
				// used for every other result.
				GameMgr.Message = AppResources.LoadDataNotExistText;
            }
			else
			{
				GameMgr.Message = AppResources.LoadFailedText;
            }
            // メイン画面を更新
            MainView.InvalidateSurface();
        }

		/// <summary>
		/// ゲームデータ保存完了時の処理
		/// </summary>
		/// <param name="s">呼び出し元オブジェクト</param>
		/// <param name="e">イベントヘッダ</param>
		private void SaveCompletedDataHandler(object s, GameDataEventArgs e)
		{
            // Messageプロパティを更新
            GameMgr.Message = AppResources.SaveCompletedText;
            // メイン画面を更新
            MainView.InvalidateSurface();
        }

		/// <summary>
		/// ゲームデータ保存失敗時の処理
		/// </summary>
		/// <param name="s">呼び出し元オブジェクト</param>
		/// <param name="e">保存失敗イベントヘッダ</param>
		private void SaveFailedDataHandler(object s, GameDataEventArgs e)
		{
            // Messageプロパティを更新
            GameMgr.Message = AppResources.SaveFailedText;
            // メイン画面を更新
            MainView.InvalidateSurface();
        }

        /// <summary>
        /// ゲーム開始通知の処理
        /// </summary>
        /// <param name="s">呼び出し元オブジェクト</param>
        /// <param name="e">イベンヘッダ</param>
        private async void GameStartRequestHandler(object s, GameStartEventArgs e)
        {
            // New game is always offered first. The resume options are appended only when their
            // save file exists, so the sheet shows one to three choices.
            var startLabels = new List<string>() { AppResources.StartActionNewButtonLabel };
            var fileSystem = new Plugin.NetStandardStorage.Implementations.FileSystem();
            // Only the existence of each file in local storage is checked here, not its contents.
            if (fileSystem.LocalStorage.CheckFileExists(Constants.AUTODATA_FILENAME))
            {
                startLabels.Add(AppResources.StartActionAutoSavePointButtonLabel);
            }
            // When both files exist, the manual save option is listed after the auto-save option.
            if (fileSystem.LocalStorage.CheckFileExists(Constants.DATA_FILENAME))
            {
                startLabels.Add(AppResources.StartActionManualSavePointButtonLabel);
            }

            // The chosen button comes back as its label text and is matched against the same
            // resource strings below. Cancel or dismissing the sheet matches none of them, so
            // nothing happens.
            var result = await DisplayActionSheet(AppResources.StartActionSheetTitle, AppResources.CancelText, null, startLabels.ToArray());
            // Choices are told apart only by label text, so each of these label resources must
            // stay distinct.
            if (string.Equals(result, AppResources.StartActionNewButtonLabel))
            {
                // BGMを再生
                GameMgr.PlayBgm();

                // ヒントボタンを表示
                HintButton.IsVisible = true;

                #region| プラットフォーム依存の処理を現在のアプリケーション実行環境毎に実施 |
                switch (Device.RuntimePlatform)
                {
                    case Device.iOS:
                        // メモボタンを表示
                        MemoButton.IsVisible = true;
                        break;
                    case Device.Android:
                        // メモボタンを表示
                        MemoButton.IsVisible = true;
                        break;
                    default:
                        // メモボタンを非表示
                        MemoButton.IsVisible = false;
                        break;
                }
                #endregion

                // ゲーム開始フラグON
                isSaveEnabled = true;
                isResetEnabled = true;
                itemButtonOperate = true;

                // The new game begins at the location named by the event arguments. Auto-save is
                // switched on only after this move.
                GameMgr.UpdateCurrentLocation(e.NewStartLocationName);
                // 自動中断セーブフラグON
                isAutoSaveEnabled = true;
            }
            else if (string.Equals(result, AppResources.StartActionAutoSavePointButtonLabel))
            {
                // 自動中断地点からの再開
                GameMgr.LoadPlayingData(Constants.AUTODATA_FILENAME);
            }
            else if (string.Equals(result, AppResources.StartActionManualSavePointButtonLabel))
            {
                // 任意セーブ地点からの再開
                GameMgr.LoadPlayingData(Constants.DATA_FILENAME);
            }
        }

        /// <summary>
        /// ゲーム終了通知の処理
        /// </summary>
        /// <param name="s">呼び出し元オブジェクト</param>
        /// <param name="e">イベンヘッダ</param>
        private void GameEndRequestHandler(object s, GameEndEventArgs e)
        {
            // BGM終了
            GameMgr.StopBgm();
            // SE拍手
            GameMgr.PlaySe(Constants.ENDING_SE);

            // ヒントボタンを非表示
            HintButton.IsVisible = false;

            // メモボタンを非表示
            MemoButton.IsVisible = false;

            // ゲーム開始フラグOFF
            isSaveEnabled = false;
            // Saving and item buttons are disabled once the ending is reached.
            itemButtonOperate = false;

            // 自動中断セーブフラグOFF
            isAutoSaveEnabled = false;

            // 2秒遅れ
            Device.StartTimer(TimeSpan.FromMilliseconds(2000), () =>
            {
                // DependencyServiceからIRequireReviewの実装クラスを取得
                var requireReview = DependencyService.Get<IRequireReview>();
                // All dialog texts are assigned before Execute, so the platform implementation
                // shows localized strings.
                requireReview.DialogTitle = AppResources.RequireReviewDialogTitle;              // ダイアログのタイトル
                requireReview.DialogText = AppResources.RequireReviewDialogText;                // ダイアログの問い合わせメッセージ
                requireReview.DialogOkLabel = AppResources.RequireReviewDialogOkLabel;          // ダイアログのＯＫボタンのラベル
                requireReview.DialogCancelLabel = AppResources.RequireReviewDialogCancelLabel;  // ダイアログのNOボタンのラベル
                // レビュー依頼ダイアログ表示
                requireReview.Execute();
                // Returning false stops the timer, so the review dialog is requested once, two
                // seconds after the ending.
                return false;
            });
        }

        /// <summary>
        ///  お知らせページ遷移終了イベントハンドラ
        /// </summary>
        /// <param name="sender">呼び出し元</param>
        /// <param name="e">イベントヘッダ</param>
        private void Page_Popped(object sender, ModalPoppedEventArgs e)
		{
			// 二重呼出防止フラグクリア
			pushPageHandled = false;

			// 広告領域のリフレッシュ
			AdView.RefreshAd();

            // リセット処理が要求されていた場合
            if (this.IsResetReserved == true)
            {
                // リセットイベントを通知
                GameMgr.OnResetRequired();
                // BGM停止
                GameMgr.StopBgm();

                // アイテムリストの表示を更新
                updateItemListStatus();

                // ヒントボタンを非表示
                HintButton.IsVisible = false;

                // メモボタンを非表示
                MemoButton.IsVisible = false;

                // ゲーム開始フラグOFF
                isSaveEnabled = false;
                // A reset clears all four gameplay flags, returning the page to its pre-start
                // state until a new start or a completed load sets them again.
                isResetEnabled = false;
                itemButtonOperate = false;

                // 自動中断セーブフラグOFF
                isAutoSaveEnabled = false;

                // リセット要求フラグクリア
                this.IsResetReserved = false;
            }
        }
    }

    /// <summary>
    /// EscapeGameFrameWork2.Resource.GameImageRectを拡張し
    /// SKRectに変換機能を追加するクラスです。
    /// </summary>
    internal static class GameImageRectExtensionToSK
    {
        /// <summary>
        /// GameImageRectからSKRectへ変換する処理
        /// </summary>
        /// <param name="rect">変換元の矩形</param>
        /// <param name="view">描画先のビュー</param>
        /// <returns>変換後のSKRect</returns>
        internal static SkiaSharp.SKRect ToSKRect(this GameImageRect rect, GameCanvasView view)
        {
            // Game coordinates are scaled by Expand and shifted by the Pac origin. For example,
            // origin (10, 20) with Expand 2 and rect X 5, Y 3 gives x 20 and y 26.
            var x = ((float)view.PacOriginX + rect.X * (float)view.Expand);
            var y = ((float)view.PacOriginY + rect.Y * (float)view.Expand);
            // Width and height are scaled by the same factor and added to the scaled corner. With
            // Width 4 and Height 6, the example rect ends at 28 and 38.
            var maxX = x + (rect.Width * (float)view.Expand);
            var maxY = y + (rect.Height * (float)view.Expand);

            // SKRect takes left, top, right and bottom, not a width and height, so the converted
            // corners are passed directly.
            return new SKRect(x, y, maxX, maxY);
        }
    }

}

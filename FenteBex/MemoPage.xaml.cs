/*
 * A memo page where the player draws freehand in black or red, or erases, on a SkiaSharp canvas,
 * with one saved PNG per numbered memo page. Touch events build one SKPath per finger. The paint
 * handler draws the stored bitmap and then every path, and after a stroke ends it bakes the canvas
 * into that bitmap and clears the paths. Saving writes the bitmap to local storage. Reloading is
 * only a flag that the next paint pass acts on, so all file reads and snapshots happen inside the
 * paint handler.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Plugin.NetStandardStorage.Implementations;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using EscapeGameFrameWork2.Event;
using FenteBex.Resources;

namespace FenteBex
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MemoPage : ContentPage
	{
		/// <summary>
		/// View model bound as BindingContext; the touch handler reads its SelectedPaintMode to
		/// decide which path set a touch event goes to.
		/// </summary>
		private MemoToolModel paintToolModel;

		/// <summary>
		/// In-progress strokes are keyed by touch Id, so several fingers can draw at once; each
		/// finger's path moves to the completed list on release.
		/// </summary>
		private Dictionary<long, SKPath> inProgressWriteBlackPaths = new Dictionary<long, SKPath>();
		private List<SKPath> completedWriteBlackPaths = new List<SKPath>();

		private Dictionary<long, SKPath> inProgressWriteRedPaths = new Dictionary<long, SKPath>();
		private List<SKPath> completedWriteRedPaths = new List<SKPath>();

		private Dictionary<long, SKPath> inProgressErasePaths = new Dictionary<long, SKPath>();
		private List<SKPath> completedErasePaths = new List<SKPath>();

		private SKPaint writeBlackPaint = new SKPaint()
		{
			Style = SKPaintStyle.Stroke,
			Color = SKColors.Black,
			StrokeWidth = 10,
			StrokeCap = SKStrokeCap.Round,
			StrokeJoin = SKStrokeJoin.Round,
			BlendMode = SKBlendMode.SrcOver
		};
		private SKPaint writeRedPaint = new SKPaint()
		{
			Style = SKPaintStyle.Stroke,
			Color = SKColors.Red,
			StrokeWidth = 10,
			StrokeCap = SKStrokeCap.Round,
			StrokeJoin = SKStrokeJoin.Round,
			BlendMode = SKBlendMode.SrcOver
		};
		/// <summary>
		/// Transparent color with Src blend replaces pixels instead of blending over them, so this
		/// wide stroke clears both the snapshot bitmap and ink beneath it back to transparent.
		/// </summary>
		private SKPaint erasePaint = new SKPaint()
		{
			Style = SKPaintStyle.Stroke,
			Color = SKColors.Transparent,
			StrokeWidth = 50,
			StrokeCap = SKStrokeCap.Round,
			StrokeJoin = SKStrokeJoin.Round,
			BlendMode = SKBlendMode.Src
		};

		/// <summary>
		/// The picker index is zero-based and the file number is one-based, so index 0 gives the
		/// name for page 1.
		/// </summary>
		private string currentSelectedPageFileName => string.Format(Constants.MEMO_PAGE_FILENAME_FORMAT, this.PagePicker.SelectedIndex + 1);

		/// <summary>
		/// Both flags are set outside the paint handler and cleared inside it, which keeps the
		/// surface work in the paint pass.
		/// </summary>
		private bool isTakeSnapshotRequired = false;
		private bool isFileReloadRequired = false;
		/// <summary>
		/// Holds everything already baked from earlier strokes or loaded from file; null means a
		/// blank page, and then SaveCurrentPageMemo writes nothing.
		/// </summary>
		private SKBitmap currentMemoSnapshotBitmap = null;

		private MainPage backPage;

		public MemoPage(MainPage backPage)
		{
			InitializeComponent();

			// パレットのViewModel設定
			paintToolModel = new MemoToolModel();
			this.BindingContext = paintToolModel;

			NavigationPage.SetHasNavigationBar(this, false);

			this.backPage = backPage;

			// The load itself runs in the next paint pass and uses the file name the picker gives
			// at that time.
			reloadCurrentPageMemo();

			this.BackToMainButton.Text = AppResources.BackToMainButtonText;
			this.BackToMainButton.Clicked += (s, e) =>
			{
				this.Navigation.PopModalAsync();
			};

			// 初期値設定
			paintToolModel.SelectedPaintMode = MemoToolModel.PaintMode.WriteBlack;

			// One recognizer is shared by the three tool images, so the handler tells them apart
			// by the sender.
			var tapGestureRecognizer = new TapGestureRecognizer();
			this.ImageWriteBlack.GestureRecognizers.Add(tapGestureRecognizer);
			this.ImageWriteRed.GestureRecognizers.Add(tapGestureRecognizer);
			this.ImageErase.GestureRecognizers.Add(tapGestureRecognizer);
			tapGestureRecognizer.Tapped += (s, e) =>
			{
				if (s == ImageWriteBlack)
				{
					// The mode is set by the enum member's name through the string property.
					paintToolModel.SelectedPaintModeString = System.Enum.GetName(typeof(MemoToolModel.PaintMode), MemoToolModel.PaintMode.WriteBlack);
				}
				else if (s == ImageWriteRed)
				{
					paintToolModel.SelectedPaintModeString = System.Enum.GetName(typeof(MemoToolModel.PaintMode), MemoToolModel.PaintMode.WriteRed);
				}
				else if (s == ImageErase)
				{
					paintToolModel.SelectedPaintModeString = System.Enum.GetName(typeof(MemoToolModel.PaintMode), MemoToolModel.PaintMode.Erase);
				}
			};

			this.TrashButton.Clicked += (s, e) =>
			{
				// 現在選択しているペイン、保存されていれば削除する
				var folder = new FileSystem().LocalStorage;
				// If no file exists for the page, nothing is deleted, but the page is still
				// reloaded.
				if (folder.CheckFileExists(currentSelectedPageFileName))
				{
					var file = folder.GetFile(currentSelectedPageFileName);
					file.Delete();
				}
				// 再読み込み
				reloadCurrentPageMemo();
			};
			// Picker利用
			for (int i = 1; i <= Constants.MAX_MEMO_PAGE_NUM; i++)
			{
				// 2桁に統一して見せる
				var index = String.Format("{0, 2}", i);
				// The {0, 2} format right-aligns to width 2, so page 1 shows as " 1" and page 10
				// as "10", which keeps the entries the same width.
				PagePicker.Items.Add(" " + Constants.MEMO_PAGE_NAME_PREFIX + index + " ");
			}
			// 現在指しているページから
			PagePicker.SelectedIndex = backPage.CurrentSelectedMemoPageIndex;
			// ページ移動時は現在のメモをファイルへ保存
			PagePicker.Focused += (s, e) =>
			{

				// Focused fires before the selection changes, so the save still uses the old index
				// and writes to the page being left.
				SaveCurrentPageMemo();
			};
			// ページ変更を通知
			PagePicker.SelectedIndexChanged += (s, e) =>
			{
				// These handlers are attached after the initial SelectedIndex assignment, so that
				// assignment does not start an extra reload.
				reloadCurrentPageMemo();
			};
		}

		void MemoView_OnTouchEffectAction(object sender, GameTouchActionEventArgs args)
		{
			switch (args.Type)
			{
				case GameTouchActionType.Pressed:
					switch (paintToolModel.SelectedPaintMode)
					{
						case MemoToolModel.PaintMode.WriteBlack:
							// A second Pressed for an Id that already has a path is ignored, so
							// one finger never has two open strokes.
							if (!inProgressWriteBlackPaths.ContainsKey(args.Id))
							{
								SKPath newWriteBlackPath = new SKPath();
								// Touch positions come in view units and are scaled to canvas
								// pixels before they are stored in a path.
								newWriteBlackPath.MoveTo(ConvertToPixel(args.Location));
								inProgressWriteBlackPaths.Add(args.Id, newWriteBlackPath);
								MemoView.InvalidateSurface();
							}
							break;
						case MemoToolModel.PaintMode.WriteRed:
							if (!inProgressWriteRedPaths.ContainsKey(args.Id))
							{
								SKPath newWriteRedPath = new SKPath();
								newWriteRedPath.MoveTo(ConvertToPixel(args.Location));
								inProgressWriteRedPaths.Add(args.Id, newWriteRedPath);
								MemoView.InvalidateSurface();
							}
							break;
						case MemoToolModel.PaintMode.Erase:
							if (!inProgressErasePaths.ContainsKey(args.Id))
							{
								SKPath newErasePath = new SKPath();
								newErasePath.MoveTo(ConvertToPixel(args.Location));
								inProgressErasePaths.Add(args.Id, newErasePath);
								MemoView.InvalidateSurface();
							}
							break;
					}
					break;

				case GameTouchActionType.Moved:
					switch (paintToolModel.SelectedPaintMode)
					{
						case MemoToolModel.PaintMode.WriteBlack:
							if (inProgressWriteBlackPaths.ContainsKey(args.Id))
							{
								inProgressWriteBlackPaths[args.Id].LineTo(ConvertToPixel(args.Location));
								MemoView.InvalidateSurface();
							}
							break;
						case MemoToolModel.PaintMode.WriteRed:
							if (inProgressWriteRedPaths.ContainsKey(args.Id))
							{
								inProgressWriteRedPaths[args.Id].LineTo(ConvertToPixel(args.Location));
								MemoView.InvalidateSurface();
							}
							break;
						case MemoToolModel.PaintMode.Erase:
							if (inProgressErasePaths.ContainsKey(args.Id))
							{
								inProgressErasePaths[args.Id].LineTo(ConvertToPixel(args.Location));
								MemoView.InvalidateSurface();
							}
							break;
					}
					break;

				case GameTouchActionType.Entered:
					break;

				case GameTouchActionType.Released:
					switch (paintToolModel.SelectedPaintMode)
					{
						case MemoToolModel.PaintMode.WriteBlack:
							if (inProgressWriteBlackPaths.ContainsKey(args.Id))
							{
								completedWriteBlackPaths.Add(inProgressWriteBlackPaths[args.Id]);
								inProgressWriteBlackPaths.Remove(args.Id);
								// The snapshot waits until no finger of this tool is still
								// drawing, because taking it also clears every in-progress path.
								if (inProgressWriteBlackPaths.Count == 0)
								{
									this.requireTakeSnapshot();
								}
							}
							break;
						case MemoToolModel.PaintMode.WriteRed:
							if (inProgressWriteRedPaths.ContainsKey(args.Id))
							{
								completedWriteRedPaths.Add(inProgressWriteRedPaths[args.Id]);
								inProgressWriteRedPaths.Remove(args.Id);
								if (inProgressWriteRedPaths.Count == 0)
								{
									this.requireTakeSnapshot();
								}
							}
							break;
						case MemoToolModel.PaintMode.Erase:
							if (inProgressErasePaths.ContainsKey(args.Id))
							{
								completedErasePaths.Add(inProgressErasePaths[args.Id]);
								inProgressErasePaths.Remove(args.Id);
								if (inProgressErasePaths.Count == 0)
								{
									this.requireTakeSnapshot();
								}
							}
							break;
					}
					break;

				case GameTouchActionType.Cancelled:
					switch (paintToolModel.SelectedPaintMode)
					{
						case MemoToolModel.PaintMode.WriteBlack:
							if (inProgressWriteBlackPaths.ContainsKey(args.Id))
							{
								// A cancelled stroke is dropped without being kept, and the redraw
								// removes it from the screen.
								inProgressWriteBlackPaths.Remove(args.Id);
								MemoView.InvalidateSurface();
							}
							break;
						case MemoToolModel.PaintMode.WriteRed:
							if (inProgressWriteRedPaths.ContainsKey(args.Id))
							{
								inProgressWriteRedPaths.Remove(args.Id);
								MemoView.InvalidateSurface();
							}
							break;
						case MemoToolModel.PaintMode.Erase:
							if (inProgressErasePaths.ContainsKey(args.Id))
							{
								inProgressErasePaths.Remove(args.Id);
								MemoView.InvalidateSurface();
							}
							break;
					}
					break;

				case GameTouchActionType.Exited:
					break;
			}
		}

		void MemoView_PaintSurfaceRequired(object sender, SKPaintSurfaceEventArgs args)
		{
			SKSurface surface = args.Surface;
			SKCanvas canvas = surface.Canvas;

			// The canvas is rebuilt from scratch on every pass: bitmap first, then all paths.
			canvas.Clear();

			if (isFileReloadRequired)
			{
				isFileReloadRequired = false;
				// The old bitmap is disposed before it is replaced, whether the new one comes from
				// the file or is null.
				currentMemoSnapshotBitmap?.Dispose();
				// まずは指定ページの復元を試みる
				var folder = new FileSystem().LocalStorage;
				if (folder.CheckFileExists(currentSelectedPageFileName))
				{
					var file = folder.GetFile(currentSelectedPageFileName);
					using (var stream = file.Open(FileAccess.Read))
					using (SKManagedStream skStream = new SKManagedStream(stream))
					{
						try
						{
							// A file that cannot be decoded is treated like a missing one, and the
							// page starts blank.
							currentMemoSnapshotBitmap = SKBitmap.Decode(skStream);
						}
						catch
						{
							currentMemoSnapshotBitmap = null;
						}
					}
				}
				else
				{
					currentMemoSnapshotBitmap = null;
				}
			}
			// メモ復元
			if (currentMemoSnapshotBitmap != null)
			{
				canvas.DrawBitmap(currentMemoSnapshotBitmap, 0, 0);
			}

			// Drawing order is black, then red, then erase, so within one frame the erase paths
			// cut through ink of either color, whatever order the strokes were made in.
			foreach (SKPath path in completedWriteBlackPaths)
			{
				canvas.DrawPath(path, writeBlackPaint);
			}
			foreach (SKPath path in inProgressWriteBlackPaths.Values)
			{
				canvas.DrawPath(path, writeBlackPaint);
			}

			foreach (SKPath path in completedWriteRedPaths)
			{
				canvas.DrawPath(path, writeRedPaint);
			}
			foreach (SKPath path in inProgressWriteRedPaths.Values)
			{
				canvas.DrawPath(path, writeRedPaint);
			}

			foreach (SKPath path in completedErasePaths)
			{
				canvas.DrawPath(path, erasePaint);
			}
			foreach (SKPath path in inProgressErasePaths.Values)
			{
				canvas.DrawPath(path, erasePaint);
			}

			// Once no finger of the released stroke's tool is still drawing, the whole canvas is
			// captured into the bitmap and all paths are dropped, so later frames draw one bitmap
			// instead of an ever-growing path list.
			if (isTakeSnapshotRequired)
			{
				isTakeSnapshotRequired = false;
				// スナップショット処理
				canvas.Flush();
				// The image is disposed by the using block once it has been copied into a new
				// bitmap, which then becomes the page's stored state.
				using (var snapshotImage = surface.Snapshot())
				{
					currentMemoSnapshotBitmap?.Dispose();
					currentMemoSnapshotBitmap = SKBitmap.FromImage(snapshotImage);
				}
				// Paths are cleared only after the snapshot, since they are already part of the
				// bitmap; clearing them first would lose the latest strokes.
				clearPathInfo();
			}
		}

		/// <summary>
		/// 表示メモを保存
		/// </summary>
		public void SaveCurrentPageMemo()
		{
			if (currentMemoSnapshotBitmap != null)
			{
				var fileName = currentSelectedPageFileName;
				var folder = new FileSystem().LocalStorage;
				// ReplaceExisting overwrites the page's earlier PNG instead of failing when the
				// file already exists.
				var file = folder.CreateFile(fileName, Plugin.NetStandardStorage.Abstractions.Types.CreationCollisionOption.ReplaceExisting);

				using (var stream = file.Open(FileAccess.Write))
				using (var image = SKImage.FromBitmap(currentMemoSnapshotBitmap))
				using (var data = image.Encode(SKEncodedImageFormat.Png, 100))
				{
					// PNG keeps the alpha channel, so erased areas load back as transparent.
					data.SaveTo(stream);
				}
			}
		}

		/// <summary>
		/// 現在指しているページのメモファイルを読み込んで、メモウィンドウへ復元する
		/// </summary>
		private void reloadCurrentPageMemo()
		{
			// Only a flag is set here; the paint handler does the file read on its next pass and
			// then clears the flag.
			isFileReloadRequired = true;
			MemoView.InvalidateSurface();
		}

		/// <summary>メモ状態をスナップショットに取る</summary>
		private void requireTakeSnapshot()
		{
			// The snapshot is taken in the paint pass because it needs the surface that pass draws
			// on.
			isTakeSnapshotRequired = true;
			MemoView.InvalidateSurface();
		}

		/// <summary>
		/// 全パスデータを消去する
		/// (スナップショットを取った後に実行する必要がある)
		/// </summary>
		private void clearPathInfo()
		{
			completedWriteBlackPaths.Clear();
			inProgressWriteBlackPaths.Clear();

			completedWriteRedPaths.Clear();
			inProgressWriteRedPaths.Clear();

			completedErasePaths.Clear();
			inProgressErasePaths.Clear();
		}

		SKPoint ConvertToPixel(Point pt)
		{
			// Scales by the ratio of canvas pixels to view units; with a canvas 1080 px wide and a
			// view 360 units wide, a touch at X = 100 maps to 1080 × 100 / 360 = 300.
			return new SKPoint((float)(MemoView.CanvasSize.Width * pt.X / MemoView.Width),
							   (float)(MemoView.CanvasSize.Height * pt.Y / MemoView.Height));
		}

		protected override void OnDisappearing()
		{
			// 現在のページ位置を通知
			this.backPage.CurrentSelectedMemoPageIndex = PagePicker.SelectedIndex;
			// Saving here keeps the page that is showing when the page is closed; page changes
			// save through the picker's Focused handler.
			SaveCurrentPageMemo();
		}
	}
}

/*
 * Builds the main page's screen in code and defines item-list descriptors that turn their own
 * settings into a XAML attribute fragment binding a click command. ItemListInfo covers a single
 * entry, and ItemListFrame covers a group of child entries that uses list-variant commands.
 * ItemPeaceInfo adds position and drawing state. InitializeComponent registers colors and styles
 * as page resources and fills a four-row, six-column grid with the canvas, message label,
 * direction, memo, menu and hint buttons, and the ad view. It binds label text and button
 * visibility to properties of the page's binding context.
 */
using System.Xml.Serialization;


using Xamarin.Forms;
using Plugin.NetStandardStorage;

using EscapeGameFrameWork2.CustomControl;
using EscapeGameFrameWork2;
using EscapeGameFrameWork2.Event;

using SkiaSharp;
using SkiaSharp.Views.Forms;




namespace FenteBex
{
    public partial class MainPage : ContentPage
	{
        #region "構造体([struct])"
        #endregion
        #region "列挙型([enum])"
        #endregion
        #region "クラス(class)"
        public class ItemListInfo
        {
            /// <summary>
            /// Null by default; typed as a frame so an entry can point at a group.
            /// </summary>
            public ItemListFrame Parent { get; set; } = null;

            public string Name { get; set; } = "";

            public string FrameTitle { get; set; } = "";

            /// <summary>
            /// Read as 0, 1 or 2 by GetCommandXamlString, which also writes it first in
            /// CommandParameter.
            /// </summary>
            public int SizeIndex { get; set; } = 0;

            public bool Scalable { get; set; } = false;

            /// <summary>
            /// コマンド構造の取得
            /// </summary>
            /// <returns></returns>
            public virtual string GetCommandXamlString()
            {
                string command_name = "";
                // Any other SizeIndex leaves the name empty, so the returned text begins with an
                // equals sign.
                if (SizeIndex == 0)
                {
                    command_name = "ClickItemCommand";
                }
                else if (SizeIndex == 1)
                {
                    command_name = "ClickItemMiddleCommand";
                }
                else if (SizeIndex == 2)
                {
                    command_name = "ClickItemLargeCommand";
                }

                // Doubled braces give literal braces. For example, SizeIndex 1 and Name "key" give
                // ClickItemMiddleCommand="{Binding ClickItemMiddleCommand}"
                // CommandParameter="1,key".
                return $"{command_name}=\"{{Binding {command_name}}}\" CommandParameter=\"{SizeIndex},{this.Name}\"";
            }
        }

        public class ItemListFrame: ItemListInfo
        {
            /// <summary>
            /// Starts as an empty array rather than null, so it can be enumerated without a check.
            /// </summary>
            public ItemListInfo[] Children { get; set; } = new ItemListInfo[0];

            /// <summary>
            /// コマンド構造の取得
            /// </summary>
            /// <returns></returns>
            public override string GetCommandXamlString()
            {
                // Uses the base format, but the three sizes map to the list command names.
                string command_name = "";
                if (SizeIndex == 0)
                {
                    command_name = "ClickItemListCommand";
                }
                else if (SizeIndex == 1)
                {
                    command_name = "ClickItemMiddleListCommand";
                }
                else if (SizeIndex == 2)
                {
                    command_name = "ClickItemLargeListCommand";
                }

                // The parameter keeps the base layout of size index, a comma, then the name.
                return $"{command_name}=\"{{Binding {command_name}}}\" CommandParameter=\"{SizeIndex},{this.Name}\"";
            }
        }

        public class ItemPeaceInfo: ItemListInfo
        {
            /// <summary>
            /// These properties stand for the ItemListInfo members of the same name, so the
            /// inherited GetCommandXamlString sees values set through an ItemPeaceInfo-typed
            /// reference.
            /// </summary>
            public new ItemListFrame Parent { get => base.Parent; set => base.Parent = value; }

            public new string Name { get => base.Name; set => base.Name = value; }

            public new string FrameTitle { get => base.FrameTitle; set => base.FrameTitle = value; }

            /// <summary>
            /// Only stored and defaulted here; nothing in this file reads it.
            /// </summary>
            public uint ColorIndex { get; set; } = 0;

            public new int SizeIndex { get => base.SizeIndex; set => base.SizeIndex = value; }

            public new bool Scalable { get => base.Scalable; set => base.Scalable = value; }

            public float MaxSize { get; set; } = 0;

            public float SideSize { get; set; } = 0;

            public bool IsMovable { get; set; } = false;

            public bool IsMouseOver { get; set; } = false;

            /// <summary>
            /// X座標
            /// </summary>
            public float X { get; set; } = 0.0f;

            /// <summary>
            /// Y座標
            /// </summary>
            public float Y { get; set; } = 0.0f;

            /// <summary>
            /// 奥・手前情報
            /// </summary>
            public float Z { get; set; } = 0.0f;

            /// <summary>
            /// Defaults to false, like the other flags below.
            /// </summary>
            public bool FlipX { get; set; } = false;

            public bool EnableCollision { get; set; } = false;

            /// <summary>
            /// Each instance gets its own new transform object.
            /// </summary>
            public GameImageTransform ImageTransform { get; set; } = new GameImageTransform();

            /// <summary>
            /// Each instance gets its own new range object, so two items never share one by
            /// default.
            /// </summary>
            public GameMovableRange MovableRange { get; set; } = new GameMovableRange();
        }
        #endregion
        #region "XAMLで使用するバインドパラメータ"
        #endregion

        #region "画面の構築"
        /// <summary>
        /// 画面レイアウトの構築
        /// </summary>
        private void InitializeComponent()
        {
            // リソース(色)
            Color backgroundColor = Color.FromHex("#202020");
            Color borderColor = Color.FromHex("#F7F8DA");
            Color innerColor = Color.FromHex("#BED8D8");
            Color buttonColor = Color.FromHex("#77AEAE");
            Color buttonBackgroundColor = Color.FromHex("#000000");
            Color buttonBlinkColor = Color.FromHex("#FFFFFF");
            Color selectedItemAreaInnerColor = Color.FromHex("#BED8D8");
            Color selectedItemTextColor = Color.FromHex("#000000");
            Color itemListBackgroundColor = Color.FromHex("#497937");

            // リソース(スタイル)
            Style mainImageStyle = new Style(typeof(GameMainCanvasView));
            mainImageStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.CenterAndExpand });
            mainImageStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.CenterAndExpand });

            Style directionIconStyle = new Style(typeof(Image));
            directionIconStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center });
            directionIconStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Center });
            directionIconStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(5, 5, 5, 5) });

            Style functionIconStyle = new Style(typeof(Image));
            functionIconStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.CenterAndExpand });
            functionIconStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.CenterAndExpand });

            Style internalMainViewStyle = new Style(typeof(ContentView));
            internalMainViewStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.FromHex("#1E0000") });
            internalMainViewStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Fill });
            internalMainViewStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Fill });

            Style borderMainViewStyle = new Style(typeof(ContentView));
            borderMainViewStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.SaddleBrown });
            borderMainViewStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(5, 5, 5, 5) });

            Style internalItemViewStyle = new Style(typeof(ContentView));
            internalItemViewStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Fill });
            internalItemViewStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Fill });

            Style borderItemViewStyle = new Style(typeof(ContentView));
            borderItemViewStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Fill });
            borderItemViewStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Fill });
            borderItemViewStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(1, 1, 1, 1) });

            ResourceDictionary resources = new ResourceDictionary();
            resources.Add("BackgroundColor", backgroundColor);
            resources.Add("BorderColor", borderColor);
            resources.Add("InnerColor", innerColor);
            resources.Add("ButtonColor", buttonColor);
            resources.Add("ButtonBackgroundColor", buttonBackgroundColor);
            resources.Add("ButtonBlinkColor", buttonBlinkColor);
            resources.Add("SelectedItemAreaInnerColor", selectedItemAreaInnerColor);
            resources.Add("SelectedItemTextColor", selectedItemTextColor);
            resources.Add("ItemListBackgroundColor", itemListBackgroundColor);
            resources.Add("MainImageStyle", mainImageStyle);
            resources.Add("DirectionIconStyle", directionIconStyle);
            resources.Add("FunctionIconStyle", functionIconStyle);
            resources.Add("InternalMainViewStyle", internalMainViewStyle);
            resources.Add("BorderMainViewStyle", borderMainViewStyle);
            resources.Add("InternalItemViewStyle", internalItemViewStyle);
            resources.Add("BorderItemViewStyle", borderItemViewStyle);
            this.Resources = resources;

            // 全体グリッド
            Grid grid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                BackgroundColor = backgroundColor,
            };
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(6, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition
            {
                Height = new OnPlatform<GridLength>
                {
                    Android = new GridLength(50),
                    iOS = new GridLength(50),
                    WinPhone = new GridLength(90),
                }
            });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(11.5, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1.5, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1.5, GridUnitType.Star) });

            // メイン画面の枠
            BoxView borderBox = new BoxView
            {
                Color = borderColor,
                Margin = new OnPlatform<Thickness>
                {
                    Android = new Thickness(0, 0, 0, 0),
                    iOS = new Thickness(0, 0, 0, 0),
                    WinPhone = new Thickness(5, 5, 5, 5),
                },
            };
            Grid.SetRow(borderBox, 0);
            Grid.SetColumn(borderBox, 0);
            Grid.SetRowSpan(borderBox, 3);
            Grid.SetColumnSpan(borderBox, 4);
            grid.Children.Add(borderBox);

            BoxView innerBox = new BoxView
            {
                Color = innerColor,
                Margin = new OnPlatform<Thickness>
                {
                    Android = new Thickness(1, 1, 1, 1),
                    iOS = new Thickness(1, 1, 1, 1),
                    WinPhone = new Thickness(8, 8, 8, 8),
                },
            };
            Grid.SetRow(innerBox, 0);
            Grid.SetColumn(innerBox, 0);
            Grid.SetRowSpan(innerBox, 3);
            Grid.SetColumnSpan(innerBox, 4);
            grid.Children.Add(innerBox);

            // メイン画面
            MainView = new GameMainCanvasView
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                WidthRequest = Constants.IMAGE_PX_WIDTH,
                HeightRequest = Constants.IMAGE_PX_HEIGHT,
                Margin = new OnPlatform<Thickness>
                {
                    Android = new Thickness(2, 2, 2, 2),
                    iOS = new Thickness(2, 2, 2, 2),
                    WinPhone = new Thickness(11, 11, 11, 11),
                },
            };
            Grid.SetRow(MainView, 0);
            Grid.SetColumn(MainView, 0);
            Grid.SetRowSpan(MainView, 3);
            Grid.SetColumnSpan(MainView, 4);
            MainView.PointAndClick += MainView_PointAndClicked;
            MainView.PaintSurface += MainView_PaintSurfaceRequired;
            grid.Children.Add(MainView);

            // メッセージ
            MainViewMessage = new Label
            {
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.Center,
                BackgroundColor = Color.FromHex("#77FFFFFF"),
            };
            Grid.SetRow(MainViewMessage, 1);
            Grid.SetColumn(MainViewMessage, 1);
            Grid.SetColumnSpan(MainViewMessage, 2);
            MainViewMessage.SetBinding(Label.TextProperty, "Message");
            TapGestureRecognizer messageTap = new TapGestureRecognizer();
            messageTap.Tapped += MainViewMessage_Clicked;
            MainViewMessage.GestureRecognizers.Add(messageTap);
            grid.Children.Add(MainViewMessage);

            // 閉じるボタン
            CloseButtonImage = new Image { Style = directionIconStyle };
            CloseButtonInner = new Frame
            {
                Padding = new Thickness(0),
                BackgroundColor = buttonColor,
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill,
                Content = CloseButtonImage,
            };
            CloseButton = new Frame
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(2),
                BackgroundColor = buttonBackgroundColor,
                Margin = new OnPlatform<Thickness>
                {
                    Android = new Thickness(0, 0, 0, 0),
                    iOS = new Thickness(0, 0, 0, 0),
                    WinPhone = new Thickness(2, 20, 20, 2),
                },
                Content = CloseButtonInner,
            };
            Grid.SetRow(CloseButton, 0);
            Grid.SetColumn(CloseButton, 3);
            CloseButton.SetBinding(VisualElement.IsVisibleProperty, "IsItemPickuped");
            grid.Children.Add(CloseButton);

            // 上移動ボタン
            UpButtonImage = new Image { Style = directionIconStyle };
            UpButtonInner = new Frame
            {
                Padding = new Thickness(0),
                BackgroundColor = buttonColor,
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill,
                Content = UpButtonImage,
            };
            UpButton = new Frame
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(2),
                BackgroundColor = buttonBackgroundColor,
                Margin = new OnPlatform<Thickness>
                {
                    Android = new Thickness(0, 0, 0, 0),
                    iOS = new Thickness(0, 0, 0, 0),
                    WinPhone = new Thickness(10, 20, 10, 2),
                },
                Content = UpButtonInner,
            };
            Grid.SetRow(UpButton, 0);
            Grid.SetColumn(UpButton, 1);
            Grid.SetColumnSpan(UpButton, 2);
            UpButton.SetBinding(VisualElement.IsVisibleProperty, "IsUpMovable");
            grid.Children.Add(UpButton);

            // 左移動ボタン
            LeftButtonImage = new Image { Style = directionIconStyle };
            LeftButtonInner = new Frame
            {
                Padding = new Thickness(0),
                BackgroundColor = buttonColor,
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill,
                Content = LeftButtonImage,
            };
            LeftButton = new Frame
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Padding = new Thickness(2),
                BackgroundColor = buttonBackgroundColor,
                Margin = new OnPlatform<Thickness>
                {
                    Android = new Thickness(0, 0, 0, 0),
                    iOS = new Thickness(0, 0, 0, 0),
                    WinPhone = new Thickness(20, 10, 2, 10),
                },
                Content = LeftButtonInner,
            };
            Grid.SetRow(LeftButton, 1);
            Grid.SetColumn(LeftButton, 0);
            LeftButton.SetBinding(VisualElement.IsVisibleProperty, "IsLeftMovable");
            grid.Children.Add(LeftButton);

            // 右移動ボタン
            RightButtonImage = new Image { Style = directionIconStyle };
            RightButtonInner = new Frame
            {
                Padding = new Thickness(0),
                BackgroundColor = buttonColor,
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill,
                Content = RightButtonImage,
            };
            RightButton = new Frame
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Padding = new Thickness(2),
                BackgroundColor = buttonBackgroundColor,
                Margin = new OnPlatform<Thickness>
                {
                    Android = new Thickness(0, 0, 0, 0),
                    iOS = new Thickness(0, 0, 0, 0),
                    WinPhone = new Thickness(2, 10, 20, 10),
                },
                Content = RightButtonInner,
            };
            Grid.SetRow(RightButton, 1);
            Grid.SetColumn(RightButton, 3);
            RightButton.SetBinding(VisualElement.IsVisibleProperty, "IsRightMovable");
            grid.Children.Add(RightButton);

            // 下移動ボタン(左寄せ)
            DownButtonStartImage = new Image { Style = directionIconStyle };
            DownButtonStartInner = new Frame
            {
                Padding = new Thickness(0),
                BackgroundColor = buttonColor,
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill,
                Content = DownButtonStartImage,
            };
            DownButtonStart = new Frame
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(2),
                BackgroundColor = buttonBackgroundColor,
                Margin = new OnPlatform<Thickness>
                {
                    Android = new Thickness(0, 0, 0, 0),
                    iOS = new Thickness(0, 0, 0, 0),
                    WinPhone = new Thickness(10, 2, 10, 20),
                },
                Content = DownButtonStartInner,
            };
            DownButtonStart.SetBinding(VisualElement.IsVisibleProperty, "IsDownMovableStart");
            Grid.SetRow(DownButtonStart, 2);
            Grid.SetColumn(DownButtonStart, 1);
            Grid.SetColumnSpan(DownButtonStart, 2);
            grid.Children.Add(DownButtonStart);

            // 下移動ボタン(中央)
            DownButtonCenterImage = new Image { Style = directionIconStyle };
            DownButtonCenterInner = new Frame
            {
                Padding = new Thickness(0),
                BackgroundColor = buttonColor,
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill,
                Content = DownButtonCenterImage,
            };
            DownButtonCenter = new Frame
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(2),
                BackgroundColor = buttonBackgroundColor,
                Margin = new OnPlatform<Thickness>
                {
                    Android = new Thickness(0, 0, 0, 0),
                    iOS = new Thickness(0, 0, 0, 0),
                    WinPhone = new Thickness(10, 2, 10, 20),
                },
                Content = DownButtonCenterInner,
            };
            DownButtonCenter.SetBinding(VisualElement.IsVisibleProperty, "IsDownMovableCenter");
            Grid.SetRow(DownButtonCenter, 2);
            Grid.SetColumn(DownButtonCenter, 1);
            Grid.SetColumnSpan(DownButtonCenter, 2);
            grid.Children.Add(DownButtonCenter);

            // 下移動ボタン(右寄せ)
            DownButtonEndImage = new Image { Style = directionIconStyle };
            DownButtonEndInner = new Frame
            {
                Padding = new Thickness(0),
                BackgroundColor = buttonColor,
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill,
                Content = DownButtonEndImage,
            };
            DownButtonEnd = new Frame
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(2),
                BackgroundColor = buttonBackgroundColor,
                Margin = new OnPlatform<Thickness>
                {
                    Android = new Thickness(0, 0, 0, 0),
                    iOS = new Thickness(0, 0, 0, 0),
                    WinPhone = new Thickness(10, 2, 10, 20),
                },
                Content = DownButtonEndInner,
            };
            DownButtonEnd.SetBinding(VisualElement.IsVisibleProperty, "IsDownMovableEnd");
            Grid.SetRow(DownButtonEnd, 2);
            Grid.SetColumn(DownButtonEnd, 1);
            Grid.SetColumnSpan(DownButtonEnd, 2);
            grid.Children.Add(DownButtonEnd);

            // アイテム領域
            StackLayout itemStack = new StackLayout { Orientation = StackOrientation.Vertical };
            Grid.SetRow(itemStack, 0);
            Grid.SetColumn(itemStack, 4);
            Grid.SetRowSpan(itemStack, 3);
            Grid.SetColumnSpan(itemStack, 2);

            SelectedItemLabel = new Label
            {
                TextColor = selectedItemTextColor,
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.Fill,
            };
            Frame selectedItemInner = new Frame
            {
                BackgroundColor = selectedItemAreaInnerColor,
                Padding = new OnPlatform<Thickness>
                {
                    Android = new Thickness(1, 10, 1, 10),
                    iOS = new Thickness(1, 10, 1, 10),
                    WinPhone = new Thickness(5, 10, 5, 10),
                },
                Content = SelectedItemLabel,
            };
            SelectedItemFrame = new Frame
            {
                BackgroundColor = borderColor,
                Margin = new OnPlatform<Thickness>
                {
                    Android = new Thickness(0, 0, 0, 0),
                    iOS = new Thickness(0, 0, 0, 0),
                    WinPhone = new Thickness(5, 5, 5, 5),
                },
                Padding = new OnPlatform<Thickness>
                {
                    Android = new Thickness(1, 1, 1, 1),
                    iOS = new Thickness(1, 1, 1, 1),
                    WinPhone = new Thickness(5, 5, 5, 5),
                },
                Content = selectedItemInner,
            };
            itemStack.Children.Add(SelectedItemFrame);

            ItemScrollView = new ScrollView
            {
                Orientation = ScrollOrientation.Vertical,
                Margin = new Thickness(5),
                BackgroundColor = itemListBackgroundColor,
            };
            itemStack.Children.Add(ItemScrollView);
            grid.Children.Add(itemStack);

            // 広告
            AdView = new GameAdView { BackgroundColor = Color.Transparent };
            Grid.SetRow(AdView, 3);
            Grid.SetColumn(AdView, 0);
            Grid.SetColumnSpan(AdView, 2);
            grid.Children.Add(AdView);

            // メモボタン
            MemoButtonImage = new Image { Style = functionIconStyle };
            MemoButtonInner = new Frame
            {
                BackgroundColor = buttonColor,
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill,
                Padding = new Thickness(2),
                Content = MemoButtonImage,
            };
            MemoButton = new Frame
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(2),
                BackgroundColor = buttonBackgroundColor,
                Margin = new OnPlatform<Thickness>
                {
                    Android = new Thickness(0, 0, 0, 0),
                    iOS = new Thickness(1, 1, 1, 1),
                    WinPhone = new Thickness(10, 10, 10, 10),
                },
                Content = MemoButtonInner,
            };
            Grid.SetRow(MemoButton, 3);
            Grid.SetColumn(MemoButton, 2);
            Grid.SetColumnSpan(MemoButton, 2);
            grid.Children.Add(MemoButton);

            // メニューボタン
            MenuButtonImage = new Image { Style = functionIconStyle };
            MenuButtonInner = new Frame
            {
                BackgroundColor = buttonColor,
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill,
                Padding = new Thickness(2),
                Content = MenuButtonImage,
            };
            MenuButton = new Frame
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(2),
                BackgroundColor = buttonBackgroundColor,
                Margin = new OnPlatform<Thickness>
                {
                    Android = new Thickness(0, 0, 0, 0),
                    WinPhone = new Thickness(10, 10, 10, 10),
                },
                Content = MenuButtonInner,
            };
            Grid.SetRow(MenuButton, 3);
            Grid.SetColumn(MenuButton, 4);
            grid.Children.Add(MenuButton);

            // ヒントボタン
            HintButtonImage = new Image { Style = functionIconStyle };
            HintButtonInner = new Frame
            {
                BackgroundColor = buttonColor,
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill,
                Padding = new Thickness(2),
                Content = HintButtonImage,
            };
            HintButton = new Frame
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(2),
                BackgroundColor = buttonBackgroundColor,
                IsVisible = false,
                Margin = new OnPlatform<Thickness>
                {
                    Android = new Thickness(0, 0, 0, 0),
                    iOS = new Thickness(1, 1, 1, 1),
                    WinPhone = new Thickness(10, 10, 10, 10),
                },
                Content = HintButtonInner,
            };
            Grid.SetRow(HintButton, 3);
            Grid.SetColumn(HintButton, 5);
            grid.Children.Add(HintButton);

            this.Content = grid;
        }
        #endregion

    }

    // Named only by ItemPeaceInfo, whose two properties nothing reads; no member of them is called.
    public class GameImageTransform
    {
    }

    public class GameMovableRange
    {
    }
}

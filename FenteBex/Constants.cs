namespace FenteBex
{
    /// <summary>
    /// 定数群クラス
    /// </summary>
    internal static class Constants
    {
        // 画像幅(px)
        public const double IMAGE_PX_WIDTH = 1024d;

        // 画像高さ(px)
        public const double IMAGE_PX_HEIGHT = 576d;

        // ボタン点滅時間(ms)
        public const double BUTTON_BLINK_MS = 100d;

        // ゲームリソース名
        public const string GAMERESOURCE_FILEPATH = "FenteBex.Resources.GameResource.xml";

        // data.xml 記憶形式：アイテム欄可能数
        public const int MAX_ITEM_NUM = 20;

        // アイテム名：未取得（表示用）
        public const string ITEM_NOT_ACQUIRED_IMAGE_NAME = "ItemNotAcquired";

        // アイテム画像URI：未取得（表示用）
        public const string ITEM_NOT_ACQUIRED_IMAGE_URI = "FenteBex.Resources.Images.Items.notacquired.jpg";

        // エンディングSE名
        public const string ENDING_SE = "Applause";

        // 環境設定保存 ファイル名
        public const string ENV_FILENAME = "FenteBex.env";

        // ゲームデータ保存 ファイル名(仮り)
        public const string DATA_FILENAME = "FenteBex.dat";

        // 自動保存 ファイル名
        public const string AUTODATA_FILENAME = "FenteBex.adt";

        // メモページ名Prefix
        public const string MEMO_PAGE_NAME_PREFIX = "Page : ";

        // メモページ画像ファイル名Format
        public const string MEMO_PAGE_FILENAME_FORMAT = "Page_{0}.png";

        // メモメモページ数
        public const int MAX_MEMO_PAGE_NUM = 10;
    }
}

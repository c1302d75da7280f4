using EscapeGameFrameWork2.CustomControl;

namespace EscapeGameFrameWork2.Event
{
    /// <summary>
    /// タッチスクリーンタッチ時に起動するイベントハンドラ。
    /// </summary>
    /// <param name="sender">起動元</param>
    /// <param name="e">起動時に通知される情報</param>
    public delegate void GameTouchActionEventHandler(object sender, GameTouchActionEventArgs e);
}

namespace EscapeGameFrameWork2.Event
{
    /// <summary>
    /// POINT AND CLICK時に起動するイベントハンドラ
    /// </summary>
    /// <param name="sender">イベントオブジェクト</param>
    /// <param name="e">イベント情報</param>
    public delegate void GamePointAndClickEventHandler(object sender, GamePointAndClickEventArgs e);
}

namespace EscapeGameFrameWork2.Event
{
    /// <summary>
    /// メッセージ更新時に起動するイベントハンドラ
    /// </summary>
    /// <param name="sender">イベントオブジェクト</param>
    /// <param name="e">イベント情報</param>
    public delegate void GameMessageUpdatedEventHandler(object sender, GameMessageUpdateEventArgs e);
}

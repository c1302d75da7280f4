namespace EscapeGameFrameWork2.Event
{
    /// <summary>
    /// アイテム取得時に起動するイベントハンドラ
    /// </summary>
    /// <param name="sender">イベントオブジェクト</param>
    /// <param name="e">イベント情報</param>
    public delegate void GameItemAcquireEventHandler(object sender, GameItemAcquireEventArgs e);
}

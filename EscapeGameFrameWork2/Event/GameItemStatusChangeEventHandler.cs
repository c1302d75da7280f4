namespace EscapeGameFrameWork2.Event
{
    /// <summary>
    /// アイテムのステータス値変更時に起動するイベントハンドラ
    /// </summary>
    /// <param name="sender">イベントオブジェクト</param>
    /// <param name="e">イベント情報</param>
    public delegate void GameItemStatusChangeEventHandler(object sender, GameItemStatusChangeEventArgs e);
}

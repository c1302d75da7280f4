namespace EscapeGameFrameWork2.Event
{
    /// <summary>
    /// アイテム消費時に起動するイベントハンドラ
    /// </summary>
    /// <param name="sender">イベントオブジェクト</param>
    /// <param name="e">イベント情報</param>
    public delegate void GameItemConsumeEventHandler(object sender, GameItemConsumeEventArgs e);
}

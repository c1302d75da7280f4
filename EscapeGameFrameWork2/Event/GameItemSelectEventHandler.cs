namespace EscapeGameFrameWork2.Event
{
    /// <summary>
    /// アイテム選択時に起動するイベントハンドラ
    /// </summary>
    /// <param name="sender">イベントオブジェクト</param>
    /// <param name="e">イベント情報</param>
    public delegate void GameItemSelectEventHandler(object sender, GameItemSelectEventArgs e);
}

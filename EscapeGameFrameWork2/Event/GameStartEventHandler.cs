namespace EscapeGameFrameWork2.Event
{
    /// <summary>
    /// ゲーム開始時に起動するイベントハンドラ
    /// </summary>
    /// <param name="sender">イベントオブジェクト</param>
    /// <param name="e">イベント情報</param>
    public delegate void GameStartEventHandler(object sender, GameStartEventArgs e);
}

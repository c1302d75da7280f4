namespace EscapeGameFrameWork2.Event
{
    /// <summary>
    /// ゲーム終了時に起動するイベントハンドラ
    /// </summary>
    /// <param name="sender">イベントオブジェクト</param>
    /// <param name="e">イベント情報</param>
    public delegate void GameEndEventHandler(object sender, GameEndEventArgs e);
}

namespace EscapeGameFrameWork2.Event
{
    /// <summary>
    /// ゲーム進行状況データのロード完了時に起動するイベントハンドラ
    /// </summary>
    /// <param name="sender">イベントオブジェクト</param>
    /// <param name="e">イベント情報</param>
    public delegate void GameDataLoadCompletedEventHandler(object sender, GameDataEventArgs e);
}

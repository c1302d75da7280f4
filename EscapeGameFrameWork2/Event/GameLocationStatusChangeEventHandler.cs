namespace EscapeGameFrameWork2.Event
{
    /// <summary>
    /// 現在地のステータス値変更時に起動するイベントハンドラ
    /// </summary>
    /// <param name="sender">イベントオブジェクト</param>
    /// <param name="e">イベント情報</param>
    public delegate void GameLocationStatusChangeEventHandler(object sender, GameLocationStatusChangeEventArgs e);
}

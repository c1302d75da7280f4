namespace EscapeGameFrameWork2.Event
{
    /// <summary>
    /// 起動するエンティティの変更時に起動するイベントハンドラ
    /// </summary>
    /// <param name="sender">イベントオブジェクト</param>
    /// <param name="e">イベント情報</param>
    public delegate void GameActiveEntityUpdateEventHandler(object sender, GameActiveEntityUpdateEventArgs e);
}

namespace EscapeGameFrameWork2.Event
{
    /// <summary>
    /// アイテム入手解除(任意の場所から落とす)操作時に起動するイベントハンドラ
    /// </summary>
    /// <param name="sender">イベントオブジェクト</param>
    /// <param name="e">イベント情報</param>
    public delegate void GameItemPickupEventHandler(object sender, GameItemPickupEventArgs e);
}

namespace EscapeGameFrameWork2.Action.Executor
{
    /// <summary>
    /// ステータス値の操作方法
    /// </summary>
    enum GameStatusChangeFunction
    {
        /// <summary>
        /// 次の値に進める
        /// </summary>
        Forward = 0,
        /// <summary>
        /// 前の値に戻す
        /// </summary>
        Rewind = 1,
        /// <summary>
        /// 値を直接指定する
        /// </summary>
        Direct = 2,
        /// <summary>
        /// 初期状態に戻す
        /// </summary>
        Reset = 3,
        /// <summary>
        /// 表示状態にする
        /// </summary>
        Visible = 4,
        /// <summary>
        /// 非表示状態にする
        /// </summary>
        Invisible = 5
    }
}

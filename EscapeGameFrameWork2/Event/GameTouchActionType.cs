namespace EscapeGameFrameWork2.Event
{
    /// <summary>
    /// エンティティ要素のタッチ操作情報
    /// </summary>
    /// <remarks>XamarinForms.TouchActionTypeと同一。</remarks>
    public enum GameTouchActionType
    {
        /// <summary>
        /// ポインタは要素に近づいている。
        /// </summary>
        Entered = 0,
        /// <summary>
        /// ポインタはデバイスの画面に触れている。
        /// </summary>
        Pressed = 1,
        /// <summary>
        /// ポインタは要素の境界内、またはポインタのキャプチャ中に、Pressed状態で移動している。
        /// </summary>
        Moved = 2,
        /// <summary>
        /// デバイスからポインタが離れている。
        /// </summary>
        Released = 3,
        /// <summary>
        /// ポインタは、要素の端から離れている。
        /// </summary>
        Exited = 4,

        /// <summary>
        /// ポインタキャプチャの損失。デバイスからのポインタが離れていない、またはポインタがまだ表示可能性がある場合でも
        /// </summary>
        Cancelled = 5
    }
}

namespace EscapeGameFrameWork2.Action.Condition
{
    /// <summary>
    /// ゲーム実行を委譲される条件判定の基底クラス
    /// </summary>
    
    abstract class IGameCondition
    {
        /// <summary>
        /// 委譲されたメソッド
        /// </summary>
        /// <returns>判定結果を表すパラメータ</returns>
        internal abstract bool DoCheck();
    }
}

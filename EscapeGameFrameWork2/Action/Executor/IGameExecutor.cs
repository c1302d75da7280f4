using System;

namespace EscapeGameFrameWork2.Action.Executor
{
    /// <summary>
    /// ゲーム実行を委譲される動作の基盤クラス
    /// </summary>
    
    abstract class IGameExecutor
    {
        /// <summary>
        /// 委譲されたメソッド
        /// </summary>
        /// <param name="e">ゲームイベント時に設定されているイベント情報</param>
        internal abstract void DoExecute(EventArgs e);
    }
}

/*
 * Marks the hint named at construction as closed through the manager's hint manager whenever it
 * runs; the event arguments are not used.
 */
using System;
using EscapeGameFrameWork2.Entity;

namespace EscapeGameFrameWork2.Action.Executor
{
    /// <summary>
    /// ヒントを非表示にする実行オブジェクト
    /// </summary>
    
    class GameHintCloser : IGameExecutor
    {
        private string hintName;
        private GameManager mgr;

        internal GameHintCloser(string hintName, GameManager mgr)
        {
            this.hintName = hintName;
            this.mgr = mgr;
        }

        internal override void DoExecute(EventArgs e)
        {
            mgr.HintMgr.SetClosed(hintName);
        }
    }
}

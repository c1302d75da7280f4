/*
 * Notifies the manager that the game has started, passing the start location name fixed at
 * construction, each time it runs.
 */
using System;

namespace EscapeGameFrameWork2.Action.Executor
{
    /// <summary>
    /// ゲームの再スタート通知をする実行オブジェクト
    /// </summary>
    
    class GameStartEventNotifier : IGameExecutor
    {
        private string newStartLocationName;
        private GameManager mgr;

        internal GameStartEventNotifier(string newStartLocationName, GameManager mgr)
        {
            this.newStartLocationName = newStartLocationName;
            this.mgr = mgr;
        }

        internal override void DoExecute(EventArgs e)
        {
            mgr.NotifyGameStarted(newStartLocationName);
        }
    }
}

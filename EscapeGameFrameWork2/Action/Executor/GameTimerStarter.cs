/*
 * Starts a named timer through the manager's StartTimer, passing the duration in milliseconds and
 * the isLimitOperation flag unchanged. All three values are fixed at construction.
 */
using System;

namespace EscapeGameFrameWork2.Action.Executor
{
    /// <summary>
    /// タイマーを開始する実行オブジェクト
    /// </summary>
    
    class GameTimerStarter : IGameExecutor
    {
        private string timerName;
        private double timerMs;
        private bool isLimitOperation;
        private GameManager mgr;

        internal GameTimerStarter(string timerName, double timerMs, bool isLimitOperation, GameManager mgr)
        {
            this.timerName = timerName;
            this.timerMs = timerMs;
            this.isLimitOperation = isLimitOperation;
            this.mgr = mgr;
        }

        internal override void DoExecute(EventArgs e)
        {
            mgr.StartTimer(timerName, timerMs, isLimitOperation);
        }
    }
}

/*
 * Executor with no parameters of its own that, each time it runs, calls NotifyGameEnded on the
 * GameManager it was built with and ignores the event arguments.
 */
using System;

namespace EscapeGameFrameWork2.Action.Executor
{
    // GameScenarioPlayerを外から参照できないので internal class ではなく class
    class GameEndEventNotifier : IGameExecutor
    {
        private GameManager mgr;

        internal GameEndEventNotifier(GameManager mgr)
        {
            this.mgr = mgr;
        }

        internal override void DoExecute(EventArgs e)
        {
            this.mgr.NotifyGameEnded();
        }
    }
}

/*
 * Executor that starts or stops background music through the GameManager; the operation is fixed
 * once at construction, and every DoExecute repeats that same call.
 */
using System;

namespace EscapeGameFrameWork2.Action.Executor
{
    // Actionを外から参照できないので internal class ではなく class
    class GameBgmPlayer : IGameExecutor
    {
        private enum PlayOperator
        {
            Play,
            Stop
        }

        private PlayOperator playOps;

        private GameManager mgr;

        internal GameBgmPlayer(string playOpsStr, GameManager mgr)
        {
            // Enum.Parse is told to ignore case, so any casing of Play or Stop is accepted; any
            // other word throws ArgumentException while the scenario is being built, not when the
            // executor runs.
            this.playOps = (PlayOperator)Enum.Parse(typeof(PlayOperator), playOpsStr, true);
            this.mgr = mgr;
        }

        internal override void DoExecute(EventArgs e)
        {
            switch (this.playOps)
            {
                case PlayOperator.Play:
                    this.mgr.PlayBgm();
                    break;

                case PlayOperator.Stop:
                    this.mgr.StopBgm();
                    break;
            }
        }
    }
}

/*
 * Plays the sound effect named at construction by passing that resource name to the manager's
 * PlaySe each time it runs.
 */
using System;

namespace EscapeGameFrameWork2.Action.Executor
{
    /// <summary>
    /// 効果音を再生する実行オブジェクト
    /// </summary>
    
    class GameSePlayer : IGameExecutor
    {
        private string seResourceName;
        private GameManager mgr;

        internal GameSePlayer(string seResourceName, GameManager mgr)
        {
            this.seResourceName = seResourceName;
            this.mgr = mgr;
        }

        internal override void DoExecute(EventArgs e)
        {
            mgr.PlaySe(seResourceName);
        }
    }
}

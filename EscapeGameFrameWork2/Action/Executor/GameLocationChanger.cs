/*
 * Moves the player to the location named at construction by passing that name to the manager's
 * UpdateCurrentLocation each time it runs.
 */
using System;

namespace EscapeGameFrameWork2.Action.Executor
{
    /// <summary>
    /// 現在地を別の現在地に移動させる実行オブジェクト
    /// </summary>
    
    class GameLocationChanger : IGameExecutor
    {
        private string nextLocationName;
        private GameManager mgr;

        internal GameLocationChanger(string nextLocationName, GameManager mgr)
        {
            this.nextLocationName = nextLocationName;
            this.mgr = mgr;
        }

        internal override void DoExecute(EventArgs e)
        {
            mgr.UpdateCurrentLocation(nextLocationName);
        }
    }
}

/*
 * Applies a status change to the named layer statuses of locations through the base loop, then
 * notifies the manager once for each distinct location name, even when several of its layers
 * changed.
 */
using System;
using EscapeGameFrameWork2.Entity;

namespace EscapeGameFrameWork2.Action.Executor
{
    /// <summary>
    /// 現在地のレイヤーステータスを操作する実行オブジェクト
    /// </summary>
    
    class GameLocationLayerStatusChanger : GameEntityLayerStatusChangerBase
    {
        protected override GameStatus GetStatus(string entityName, string statusName)
        {
            return Mgr.LocationList[entityName].LayerStatusList[statusName];
        }

        internal GameLocationLayerStatusChanger(string[] locationNameList, string[] statusNameList, int[] indexList, GameStatusChangeFunction func, string value, GameManager mgr)
            : base(locationNameList, statusNameList, indexList, func, value, mgr)
        {
        }

        internal override void DoExecute(EventArgs e)
        {
            base.DoExecute(e);

            foreach(var locationName in DistinctEntityNameList)
            {
                Mgr.OnLocationStatusUpdated(locationName);
            }
        }
    }
}

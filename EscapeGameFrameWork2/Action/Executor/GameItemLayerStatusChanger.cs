/*
 * Applies a status change to the named layer statuses of items through the base loop, then
 * notifies the manager once for each distinct item name.
 */
using System;
using EscapeGameFrameWork2.Entity;

namespace EscapeGameFrameWork2.Action.Executor
{
    /// <summary>
    /// アイテムのレイヤーステータスを操作する
    /// </summary>
    
    class GameItemLayerStatusChanger : GameEntityLayerStatusChangerBase
    {
        protected override GameStatus GetStatus(string entityName, string statusName)
        {
            return Mgr.ItemList[entityName].LayerStatusList[statusName];
        }

        internal GameItemLayerStatusChanger(string[] itemNameList, string[] statusNameList, int[] indexList, GameStatusChangeFunction func, string value, GameManager mgr)
            : base(itemNameList, statusNameList, indexList, func, value, mgr)
        {
        }

        internal override void DoExecute(EventArgs e)
        {
            base.DoExecute(e);

            // Distinct means an item whose layers were changed several times is notified only
            // once.
            foreach (var itemName in DistinctEntityNameList)
            {
                Mgr.OnItemStatusUpdated(itemName);
            }
        }
    }
}

/*
 * Changes an item's base status through the shared changer logic. GetStatus ignores the status
 * name and always returns the base status, and after the change the manager is notified for each
 * entity name.
 */
using System;
using EscapeGameFrameWork2.Entity;

namespace EscapeGameFrameWork2.Action.Executor
{
    /// <summary>
    /// アイテムのbaseステータスを操作する実行オブジェクト
    /// </summary>
    
    class GameItemBaseStatusChanger : GameEntityBaseStatusChangerBase
    {
        protected override GameStatus GetStatus(string entityName, string statusName)
        {
            return Mgr.ItemList[entityName].BaseStatus;
        }

        internal GameItemBaseStatusChanger(string itemName, GameStatusChangeFunction func, string value, GameManager mgr)
            : base(itemName, func, value, mgr)
        {
        }

        internal override void DoExecute(EventArgs e)
        {
            base.DoExecute(e);

            // Names are not de-duplicated here, so a repeated name is notified more than once.
            foreach (var name in EntityNameList)
            {
                Mgr.OnItemStatusUpdated(name);
            }
        }
    }
}

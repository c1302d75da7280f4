/*
 * Changes a location's base status through the shared changer logic, ignoring the status name.
 * After the change it notifies the manager of a location status update for each entity name,
 * duplicates included.
 */
using System;
using EscapeGameFrameWork2.Entity;

namespace EscapeGameFrameWork2.Action.Executor
{
    /// <summary>
    /// 現在地のbaseステータスを操作する実行オブジェクト
    /// </summary>
    
    class GameLocationBaseStatusChanger : GameEntityBaseStatusChangerBase
    {
        protected override GameStatus GetStatus(string entityName, string statusName)
        {
            return Mgr.LocationList[entityName].BaseStatus;
        }

        internal GameLocationBaseStatusChanger(string locationName, GameStatusChangeFunction func, string value, GameManager mgr)
            : base(locationName, func, value, mgr)
        {

        }

        internal override void DoExecute(EventArgs e)
        {
            base.DoExecute(e);

            foreach (var name in EntityNameList)
            {
                Mgr.OnLocationStatusUpdated(name);
            }
        }
    }
}

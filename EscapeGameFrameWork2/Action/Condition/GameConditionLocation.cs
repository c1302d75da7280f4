/*
 * Tests the base status and layer status conditions against the location looked up by Param.Name
 * in the manager's location list, which is resolved again on every read.
 */
using EscapeGameFrameWork2.Scenario.Action.Condition;
using EscapeGameFrameWork2.Entity;

namespace EscapeGameFrameWork2.Action.Condition
{
    /// <summary>
    /// 現在地に対する条件判定を行うクラス
    /// </summary>
    
    class GameConditionLocation : GameConditionEntityBase
    {
        internal GameConditionLocation(GameConditionLocationParam param, GameManager mgr)
            : base(param, mgr)
        {
        }

        protected override GameEntityBase Entity { get { return Mgr.LocationList[Param.Name]; } }
    }
}

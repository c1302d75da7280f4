/*
 * Base for layer status changers: parallel entity, status and index arrays go to the shared value
 * changer unchanged, so the entries at one position together describe one target.
 */
using System;

using EscapeGameFrameWork2.Entity;

namespace EscapeGameFrameWork2.Action.Executor
{
    // GameScenarioPlayerを外から参照できないので internal class ではなく class
    abstract class GameEntityLayerStatusChangerBase : GameStatusValueChangerBase
    {
        public GameEntityLayerStatusChangerBase(string[] entityNameList, string[] statusNameList, int[] indexList, GameStatusChangeFunction func, string value, GameManager mgr) : base(entityNameList, statusNameList, indexList, func, value, mgr)
        { }
    }
}

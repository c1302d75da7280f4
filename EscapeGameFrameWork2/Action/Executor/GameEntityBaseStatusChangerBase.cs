/*
 * Base for single-entity status changers: it wraps one entity name into one-element arrays, with
 * the status name left null and the index 0, and passes them to the shared value changer.
 */
using System;

using EscapeGameFrameWork2.Entity;

namespace EscapeGameFrameWork2.Action.Executor
{
    // GameScenarioPlayerを外から参照できないので internal  class ではなく class
    abstract class GameEntityBaseStatusChangerBase : GameStatusValueChangerBase
    {
        public GameEntityBaseStatusChangerBase(string entityName, GameStatusChangeFunction func, string value, GameManager mgr) : base(new string[] { entityName }, new string[1], new int[1], func, value, mgr)
        { }
    }
}

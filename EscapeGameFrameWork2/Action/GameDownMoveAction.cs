/*
 * Action subtype with no event test of its own: the inherited checkEvent accepts any event, so
 * only its conditions decide whether its executors run.
 */
using System;
using System.Collections.Generic;

using EscapeGameFrameWork2.Action.Condition;
using EscapeGameFrameWork2.Action.Executor;

namespace EscapeGameFrameWork2.Action
{
    // Actionを外から参照できないので internal class ではなく class
    class GameDownMoveAction : GameActionBase
    {
        internal GameDownMoveAction(List<IGameCondition> conditionList, List<IGameExecutor> executorList) : base(conditionList, executorList)
        { }
    }
}

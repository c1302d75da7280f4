/*
 * Action matched only by timer events carrying the timer name given at construction; every other
 * event type is rejected before its executors can run.
 */
using System;
using System.Collections.Generic;

using EscapeGameFrameWork2.Action.Condition;
using EscapeGameFrameWork2.Action.Executor;
using EscapeGameFrameWork2.Event;

namespace EscapeGameFrameWork2.Action
{
    // Condition/Actionを外から参照できないので internal class ではなく class
    class GameTimerCompleteAction : GameActionBase
    {
        private string timerName;

        internal GameTimerCompleteAction(List<IGameCondition> conditionList, List<IGameExecutor> executorList, string timerName) : base(conditionList, executorList)
        {
            this.timerName = timerName;
        }

        protected override bool checkEvent(EventArgs e)
        {
            // 文法チェック
            GameTimerEventArgs ev = e as GameTimerEventArgs;
            if (ev == null)
            {
                return false;
            }

            // The comparison is an ordinal, case-sensitive string match, so the scenario's timer
            // name must match the event's name exactly.
            if (!ev.Name.Equals(this.timerName))
            {
                return false;
            }

            return true;
        }


    }
}

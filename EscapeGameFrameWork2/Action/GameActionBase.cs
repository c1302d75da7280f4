/*
 * Base of all scenario actions. An action holds conditions and executors. DoCheck accepts an event
 * only when every condition holds and the subclass's checkEvent also accepts it. DoAction then
 * runs the executors in order with that event.
 */
using System;
using System.Collections.Generic;

using EscapeGameFrameWork2.Action.Condition;
using EscapeGameFrameWork2.Action.Executor;

namespace EscapeGameFrameWork2.Action
{
    // Conditionを外から参照できないので internal class ではなく class
    abstract class GameActionBase
    {
        private List<IGameCondition> conditionList;

        private List<IGameExecutor> executorList;

        internal bool IsReady
        {
            get
            {
                // A null condition list counts as satisfied, and so does an empty one; otherwise
                // the first failing condition ends the check without evaluating the rest.
                if (this.conditionList == null)
                {
                    return true;
                }

                foreach (IGameCondition condition in this.conditionList)
                {
                    if (!condition.DoCheck())
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        internal GameActionBase(List<IGameCondition> conditionList, List<IGameExecutor> executorList)
        {
            this.conditionList = conditionList;
            this.executorList = executorList;
        }

        internal bool DoCheck(EventArgs e)
        {
            if (!this.IsReady)
            {
                return false;
            }

            if (!this.checkEvent(e))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// DoAction does no checking of its own; the gating lives in DoCheck.
        /// </summary>
        internal void DoAction(EventArgs e)
        {
            foreach (IGameExecutor executor in this.executorList)
            {
                executor.DoExecute(e);
            }
        }

        protected virtual bool checkEvent(EventArgs e)
        {
            return true;
        }
    }
}

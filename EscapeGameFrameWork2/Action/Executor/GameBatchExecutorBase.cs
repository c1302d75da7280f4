/*
 * Composite executor: subclasses fill batchExecutorList, and DoExecute hands the same event
 * arguments to each child in list order, so an empty list makes the call do nothing.
 */
using System;
using System.Collections.Generic;

namespace EscapeGameFrameWork2.Action.Executor
{
    abstract class GameBatchExecutorBase : IGameExecutor
    {
        protected List<IGameExecutor> batchExecutorList;

        protected GameBatchExecutorBase()
        {
            this.batchExecutorList = new List<IGameExecutor>();
        }

        internal override void DoExecute(EventArgs e)
        {
            foreach (IGameExecutor executor in this.batchExecutorList)
            {
                executor.DoExecute(e);
            }
        }
    }
}

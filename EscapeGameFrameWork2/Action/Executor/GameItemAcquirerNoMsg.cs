/*
 * Acquires an item in the same way as GameItemAcquirer, with a sound effect followed by acquire,
 * select and pickup, but with no message step; the batch is built on the first run.
 */
using System;

namespace EscapeGameFrameWork2.Action.Executor
{
    /// <summary>
    /// メッセージ出力なしで、アイテムを取得する実行オブジェクト
    /// </summary>
    
    class GameItemAcquirerNoMsg : GameBatchExecutorBase
    {
        private string itemName;
        private GameManager mgr;

        internal GameItemAcquirerNoMsg(string itemName, GameManager mgr)
        {
            this.itemName = itemName;
            this.mgr = mgr;
        }

        internal override void DoExecute(EventArgs e)
        {
            // 実行オブジェクトがない場合は追加しておく。
            if (batchExecutorList.Count <= 0)
            {
                batchExecutorList.Add(new GameSePlayer("ItemAcquire", mgr));
                batchExecutorList.Add(new GameItemHandler(new string[] { itemName, "Acquire", "Select", "Pickup" }, mgr));
            }

            base.DoExecute(e);
        }
    }
}

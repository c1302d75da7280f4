/*
 * Acquires an item as a batch of steps. On the first run it fills the batch list with an acquire
 * sound effect, an item handler that acquires, selects and picks up the item, and an acquisition
 * message, then lets the base class run them.
 */
using System;

namespace EscapeGameFrameWork2.Action.Executor
{
    /// <summary>
    /// アイテムを取得する実行オブジェクト
    /// </summary>
    
    class GameItemAcquirer : GameBatchExecutorBase
    {
        private string itemName;
        private string lang;
        private GameManager mgr;

        internal GameItemAcquirer(string itemName, string lang, GameManager mgr)
        {
            this.itemName = itemName;
            this.lang = lang;
            this.mgr = mgr;
        }

        internal override void DoExecute(EventArgs e)
        {
            // 実行オブジェクトがない場合は追加しておく。
            if (batchExecutorList.Count <= 0)
            {
                batchExecutorList.Add(new GameSePlayer("ItemAcquire", mgr));
                batchExecutorList.Add(new GameItemHandler(new string[] { itemName, "Acquire", "Select", "Pickup" }, mgr));
                batchExecutorList.Add(new GameMessageSetter(new string[] { getItemAcquireMessage(lang) }, mgr));
            }

            base.DoExecute(e);
        }

        /// <summary>
        /// An empty or null language falls back to the manager's language code. "ja" gives a
        /// Japanese sentence, and any other code gives the English one, both built from the item's
        /// display name.
        /// </summary>
        private string getItemAcquireMessage(string lang)
        {
            // 言語指定がなければ、グローバル設定値を採用する。
            if(string.IsNullOrEmpty(lang))
            {
                lang = mgr.LanguageCode;
            }

            if(lang == "ja")
            {
                return string.Format("{0}を手に入れた。", mgr.ItemList[itemName].DisplayName);
            }

            return string.Format("\"{0}\" was acquired.", mgr.ItemList[itemName].DisplayName);
        }
    }
}

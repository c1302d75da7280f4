/*
 * Turns operation names into bit flags when it is constructed and applies them to one item when
 * run. The operations always run in a fixed order: acquire, loss, consume, unconsume, select,
 * pickup. The order the names were given in makes no difference.
 */
using System;

namespace EscapeGameFrameWork2.Action.Executor
{
    /// <summary>
    /// アイテムの状態を操作する実行オブジェクト
    /// </summary>
    
    class GameItemHandler : IGameExecutor
    {
        /// <summary>
        /// Each member uses its own bit, so any mix can be combined with OR and tested separately.
        /// </summary>
        [Flags]
        private enum HandlingOperator
        {
            NoOperation = 0,    // 何もしない(形式上の定義なので使わないこと)
            Acquire = 1,        // 取得
            Loss = 2,           // 紛失(Yetと同様)
            Select = 4,         // 選択状態にする
            Pickup = 8,         // 任意の場所から落とす(=取得状態を取り消して現在地に表示する)
            Consume = 16,       // 消費する
            Unconsume = 32,    // 消費済みのものを再利用する(使うことはないはず)
        }

        private string itemName;
        private HandlingOperator opeFlags;  // アイテムに対して実行するオペレーション
        private GameManager mgr;

        /// <summary>
        /// paramList[0] is the item name, and the remaining entries are parsed case-insensitively
        /// by Enum.Parse. An unknown name throws, and repeated names add nothing. For example,
        /// {"key","Acquire","Select","Pickup"} gives 1|4|8 = 13.
        /// </summary>
        internal GameItemHandler(string[] paramList, GameManager mgr)
        {
            itemName = paramList[0];
            for (int i = 1; i < paramList.Length; i++)
            {
                opeFlags |= (HandlingOperator)Enum.Parse(typeof(HandlingOperator), paramList[i], true);
            }
            this.mgr = mgr;
        }

        /// <summary>
        /// If both Acquire and Loss are set, acquire runs first, so the item ends up not acquired.
        /// </summary>
        internal override void DoExecute(EventArgs e)
        {
            // 取得
            if ((opeFlags & HandlingOperator.Acquire) != HandlingOperator.NoOperation)
            {
                mgr.SetItemAcquired(itemName, true);
            }

            // 紛失
            if ((opeFlags & HandlingOperator.Loss) != HandlingOperator.NoOperation)
            {
                mgr.SetItemAcquired(itemName, false);
            }

            // 消費
            if ((opeFlags & HandlingOperator.Consume) != HandlingOperator.NoOperation)
            {
                mgr.ConsumeItem(itemName);
            }

            // 利用可状態に戻す
            if ((opeFlags & HandlingOperator.Unconsume) != HandlingOperator.NoOperation)
            {
                mgr.UnconsumeItem(itemName);
            }

            // 選択状態にする
            if ((opeFlags & HandlingOperator.Select) != HandlingOperator.NoOperation)
            {
                mgr.SelectItem(itemName);
            }

            // 落とす
            if ((opeFlags & HandlingOperator.Pickup) != HandlingOperator.NoOperation)
            {
                mgr.PickupItem(itemName);
            }
        }
    }
}

/*
 * Checks an item's status conditions through the base class, then applies one item flag to the
 * item looked up by Param.Name in the manager's item list.
 */
using EscapeGameFrameWork2.Scenario.Action.Condition;
using EscapeGameFrameWork2.Entity;

namespace EscapeGameFrameWork2.Action.Condition
{
    /// <summary>
    /// アイテムに対する条件判定を行うクラス
    /// </summary>
    
    class GameConditionItem : GameConditionEntityBase
    {
        internal GameConditionItem(GameConditionItemParam param, GameManager mgr)
            : base(param, mgr)
        {
        }

        /// <summary>
        /// Looked up by name on every access, so it always reflects the current item list entry.
        /// </summary>
        protected override GameEntityBase Entity { get { return Mgr.ItemList[Param.Name]; } }

        /// <summary>
        /// 条件判定を実行する
        /// </summary>
        /// <returns>成果を表すパラメータ</returns>
        internal override bool DoCheck()
        {
            // entityのstatus系に連動した条件を満たしていなければNG
            if (!base.DoCheck())
            {
                return false;
            }

            // フラグ指定がなければ、entityのstatus系条件だけで判定
            GameConditionItemParam itemParam = this.Param as GameConditionItemParam;
            GameItem item = this.Entity as GameItem;
            switch (itemParam.Flag)
            {
                case GameConditionItemFlag.IsAcquired:
                    return item.IsAcquired;
                case GameConditionItemFlag.IsNotAcquired:
                    return !item.IsAcquired;
                case GameConditionItemFlag.IsSelected:
                    // Selection is decided by comparing the condition's item name with the
                    // manager's current selected item name, not by any state on the item itself.
                    return string.Equals(itemParam.Name, Mgr.CurrentSelectedItemName);
                case GameConditionItemFlag.IsNotSelected:
                    return !string.Equals(itemParam.Name, Mgr.CurrentSelectedItemName);
                case GameConditionItemFlag.IsAllConsumed:
                    // A count of 0 or less counts as fully consumed, so a negative count also
                    // satisfies this case.
                    return item.ConsumeCount <= 0;
                case GameConditionItemFlag.IsNotAllConsumed:
                    return item.ConsumeCount > 0;
                // Any other flag value passes, which leaves the status checks as the only test.
                default:
                    return true;
            }
        }
    }
}

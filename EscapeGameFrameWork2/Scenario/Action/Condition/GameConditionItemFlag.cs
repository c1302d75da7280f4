using System.Xml.Serialization;

namespace EscapeGameFrameWork2.Scenario.Action.Condition
{
    /// <summary>
    /// アイテムの条件判定情報
    /// </summary>
    public enum GameConditionItemFlag
    {
        /// <summary>
        /// アイテムが取得済みならば
        /// </summary>
        [XmlEnum("IsAcquired")]
        IsAcquired = 0,
        /// <summary>
        /// アイテムが取得済みでなければ
        /// </summary>
        [XmlEnum("IsNotAcquired")]
        IsNotAcquired = 1,
        /// <summary>
        /// アイテムが選ばれていれば
        /// </summary>
        [XmlEnum("IsSelected")]
        IsSelected = 2,
        /// <summary>
        /// アイテムが選ばれていなければ
        /// </summary>
        [XmlEnum("IsNotSelected")]
        IsNotSelected = 3,
        /// <summary>
        /// すべて消費されていれば
        /// </summary>
        [XmlEnum("IsAllConsumed")]
        IsAllConsumed = 4,
        /// <summary>
        /// すべて消費されていなければ
        /// </summary>
        [XmlEnum("IsNotAllConsumed")]
        IsNotAllConsumed = 5
    }
}

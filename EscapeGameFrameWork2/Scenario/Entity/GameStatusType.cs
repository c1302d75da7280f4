using System.Xml.Serialization;

namespace EscapeGameFrameWork2.Scenario.Entity
{
    /// <summary>
    /// ゲーム内要素のステータスの種類
    /// </summary>
    public enum GameStatusType
    {
        /// <summary>
        /// 配列
        /// </summary>
        [XmlEnum("Array")]
        Array,
        /// <summary>
        /// キュー
        /// </summary>
        [XmlEnum("Queue")]
        Queue
    }
}

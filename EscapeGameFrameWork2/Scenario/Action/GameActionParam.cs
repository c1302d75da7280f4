/*
 * Scenario data for one action: its Class name and Parameter string, lists of location and item
 * conditions, and a list of executors. GameEntityBase passes each one to GameActionFactory to
 * build a GameActionBase.
 */
using EscapeGameFrameWork2.Scenario.Action.Condition;
using EscapeGameFrameWork2.Scenario.Action.Executor;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace EscapeGameFrameWork2.Scenario.Action
{
    public class GameActionParam
    {
        public string Class { get; set; }
        public string Parameter { get; set; }
        /// <summary>
        /// XmlArray names the wrapping element and XmlArrayItem each child, so this list is
        /// LocationConditionList holding LocationCondition elements; the two lists below follow the
        /// same pattern.
        /// </summary>
        [XmlArray("LocationConditionList")]
        [XmlArrayItem("LocationCondition")]
        public List<GameConditionLocationParam> LocationConditionList { get; set; }
        [XmlArray("ItemConditionList")]
        [XmlArrayItem("ItemCondition")]
        public List<GameConditionItemParam> ItemConditionList { get; set; }
        [XmlArray("ExecutorList")]
        [XmlArrayItem("Executor")]
        public List<GameExecutorParam> ExecutorList { get; set; }
    }
}

/*
 * Condition on a named status, holding an ElseFlag, one Index and a list of string values.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace EscapeGameFrameWork2.Scenario.Action.Condition
{
    public class GameConditionStatusParam
    {
        public bool ElseFlag;
        public string Name { get; set; }
        public int Index { get; set; }
        /// <summary>
        /// Serialized as ValueList with one Value element per string.
        /// </summary>
        [XmlArray("ValueList")]
        [XmlArrayItem("Value")]
        public List<string> ValueList { get; set; }
    }
}

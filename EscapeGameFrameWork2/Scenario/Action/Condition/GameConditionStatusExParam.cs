/*
 * Condition on a named status, holding an ElseFlag and a list of index and value pairs.
 */
using EscapeGameFrameWork2.Util;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace EscapeGameFrameWork2.Scenario.Action.Condition
{
    public class GameConditionStatusExParam
    {
        public bool ElseFlag;
        public string Name { get; set; }
        /// <summary>
        /// Written as an IndexValuePairList element with IndexValuePair children.
        /// </summary>
        [XmlArray("IndexValuePairList")]
        [XmlArrayItem("IndexValuePair")]
        public List<GameIndexValuePair> IndexValuePairList { get; set; }
    }
}

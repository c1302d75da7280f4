/*
 * Abstract XML-serialized condition data for an entity: its name, a base status condition and two
 * lists of layer conditions.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace EscapeGameFrameWork2.Scenario.Action.Condition
{
    public abstract class GameConditionEntityBaseParam
    {
        public string Name;
        public GameConditionStatusParam BaseStatus;
        /// <summary>
        /// Serialized as a LayerStatusList element with one LayerStatus child per entry; the list
        /// below uses LayerStatusExList and LayerStatusEx the same way.
        /// </summary>
        [XmlArray("LayerStatusList")]
        [XmlArrayItem("LayerStatus")]
        public List<GameConditionStatusParam> LayerStatusList;
        [XmlArray("LayerStatusExList")]
        [XmlArrayItem("LayerStatusEx")]
        public List<GameConditionStatusExParam> LayerStatusExList;
    }
}

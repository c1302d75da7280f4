/*
 * Abstract XML scenario data shared by locations and items, which GameEntityBase reads to build
 * runtime statuses and actions.
 */
using EscapeGameFrameWork2.Scenario.Action;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace EscapeGameFrameWork2.Scenario.Entity
{
    public abstract class GameEntityBaseParam
    {
        public string Name { get; set; }
        /// <summary>
        /// May be left out; GameEntityBase then shows Name instead.
        /// </summary>
        public string DisplayName { get; set; }
        public string DownDisplayAlignment { get; set; }
        public GameStatusParam BaseStatus { get; set; }
        /// <summary>
        /// Written as LayerStatusList with LayerStatus children, and ActionList below with Action
        /// children.
        /// </summary>
        [XmlArray("LayerStatusList")]
        [XmlArrayItem("LayerStatus")]
        public List<GameStatusParam> LayerStatusList { get; set; }
        [XmlArray("ActionList")]
        [XmlArrayItem("Action")]
        public List<GameActionParam> ActionList { get; set; }
    }
}

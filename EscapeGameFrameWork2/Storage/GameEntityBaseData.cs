/*
 * Saved state of one entity: its name, base status and layer statuses, with the layers written as
 * LayerStatusList holding LayerStatus children.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace EscapeGameFrameWork2.Storage
{
    public class GameEntityBaseData
    {
        public string Name { get; set; }
        public GameStatusData BaseStatusData { get; set; }
        [XmlArray("LayerStatusList")]
        [XmlArrayItem("LayerStatus")]
        public List<GameStatusData> LayerStatusList { get; set; }
    }
}

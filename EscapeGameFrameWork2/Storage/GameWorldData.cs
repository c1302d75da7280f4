/*
 * Root of a saved game: the name of the current location plus the saved data of every location,
 * item and hint. Each list sits under its own wrapper element with one named child per entry.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace EscapeGameFrameWork2.Storage
{
    public class GameWorldData
    {
        public string CurrentLocationName { get; set; }
        [XmlArray("LocationDataList")]
        [XmlArrayItem("LocationData")]
        public List<GameLocationData> LocationDataList { get; set; }
        [XmlArray("ItemDataList")]
        [XmlArrayItem("ItemData")]
        public List<GameItemData> ItemDataList { get; set; }
        [XmlArray("HintDataList")]
        [XmlArrayItem("HintData")]
        public List<GameHintData> HintDataList { get; set; }
    }
}

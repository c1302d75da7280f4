/*
 * Saved state of one status: its name, current value indexes and visibility, with the indexes
 * written as CurrentValIdx elements inside CurrentValIdxList.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace EscapeGameFrameWork2.Storage
{
    public class GameStatusData
    {
        public string Name { get; set; }
        [XmlArray("CurrentValIdxList")]
        [XmlArrayItem("CurrentValIdx")]
        public List<int> CurrentValIdxList { get; set; }
        public bool IsVisible { get; set; }
    }
}

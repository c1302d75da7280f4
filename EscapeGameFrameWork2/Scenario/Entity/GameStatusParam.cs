/*
 * Scenario data defining a status, its type and its list of contents entries.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace EscapeGameFrameWork2.Scenario.Entity
{
    public class GameStatusParam
    {
        public string Name { get; set; }
        /// <summary>
        /// Defaults apply when the XML leaves these out: visible at start, with a Count of 1.
        /// </summary>
        public bool IsInitVisible { get; set; } = true;
        public bool IsCyclic { get; set; }
        public int Count { get; set; } = 1;
        [XmlArray("StatusContentsList")]
        [XmlArrayItem("StatusContents")]
        public List<GameStatusContentsParam> StatusContentsParamList;
        public GameStatusType Type { get; set; }
    }
}

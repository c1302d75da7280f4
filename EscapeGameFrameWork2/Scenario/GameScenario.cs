/*
 * Root of the XML scenario: a version string plus the location and item definition lists.
 */
using EscapeGameFrameWork2.Scenario.Entity;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace EscapeGameFrameWork2.Scenario
{
    public class GameScenario
    {
        /// <summary>
        /// Static, so XmlSerializer neither writes nor reads it.
        /// </summary>
        public static readonly char SCENARIO_PARAM_DELIMITER = '\\';

        public string Version { get; set; }
        /// <summary>
        /// Written as LocationList with Location children, and ItemList below with Item children.
        /// </summary>
        [XmlArray("LocationList")]
        [XmlArrayItem("Location")]
        public List<GameLocationParam> LocationList { get; set; }
        [XmlArray("ItemList")]
        [XmlArrayItem("Item")]
        public List<GameItemParam> ItemList { get; set; }
    }
}

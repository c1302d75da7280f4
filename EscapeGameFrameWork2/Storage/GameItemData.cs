/*
 * Saved state of an item: the shared entity data plus IsAcquired, AcquiredIndex and ConsumeCount.
 */
using System.Xml.Serialization;

namespace EscapeGameFrameWork2.Storage
{
    public class GameItemData : GameEntityBaseData
    {
        public bool IsAcquired { get; set; }
        public int AcquiredIndex { get; set; }
        public int ConsumeCount { get; set; }

        /// <summary>
        /// Parameterless constructor lets XmlSerializer create instances when loading.
        /// </summary>
        public GameItemData() { }

        /// <summary>
        /// Copies references, so the base status object and layer list are shared with dataBase,
        /// not duplicated.
        /// </summary>
        public GameItemData(GameEntityBaseData dataBase)
        {
            this.Name = dataBase.Name;
            this.BaseStatusData = dataBase.BaseStatusData;
            this.LayerStatusList = dataBase.LayerStatusList;
        }
    }
}

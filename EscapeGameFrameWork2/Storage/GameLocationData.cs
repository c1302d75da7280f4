/*
 * Saved state of a location, made of the shared entity data only.
 */
namespace EscapeGameFrameWork2.Storage
{
    public class GameLocationData : GameEntityBaseData
    {
        public GameLocationData() { }

        /// <summary>
        /// Shares dataBase's status object and layer list rather than copying them.
        /// </summary>
        public GameLocationData(GameEntityBaseData dataBase)
        {
            this.Name = dataBase.Name;
            this.BaseStatusData = dataBase.BaseStatusData;
            this.LayerStatusList = dataBase.LayerStatusList;
        }
    }
}

/*
 * A game entity that also tracks whether it has been acquired, its AcquiredIndex and its
 * ConsumeCount. These three values start from the GameItemParam and return to it on Reset. For
 * saving and loading they travel alongside the base status data in a GameItemData.
 */
using EscapeGameFrameWork2.Scenario.Entity;
using EscapeGameFrameWork2.Storage;

namespace EscapeGameFrameWork2.Entity
{
    class GameItem : GameEntityBase
    {
        /// <summary>
        /// Kept so Reset can restore the scenario's starting values.
        /// </summary>
        private GameItemParam itemParam;

        internal bool IsAcquired { get; set; }
        public int AcquiredIndex { get; set; }
        internal int ConsumeCount { get; set; }

        internal GameItem(GameItemParam itemParam, GameManager mgr) : base(itemParam, mgr)
        {
            this.itemParam = itemParam;
            this.IsAcquired = itemParam.IsAcquired;
            this.AcquiredIndex = itemParam.AcquiredIndex;
            this.ConsumeCount = itemParam.ConsumeCount;
        }

        internal override void Reset()
        {
            base.Reset();
            this.IsAcquired = itemParam.IsAcquired;
            this.AcquiredIndex = itemParam.AcquiredIndex;
            this.ConsumeCount = itemParam.ConsumeCount;
        }

        internal GameItemData GetStorageData()
        {
            // Wraps the base snapshot and then adds the three item fields.
            GameItemData retData = new GameItemData(base.GetStorageData());
            retData.IsAcquired = this.IsAcquired;
            retData.AcquiredIndex = this.AcquiredIndex;
            retData.ConsumeCount = this.ConsumeCount;
            return retData;
        }

        internal void SetStorageData(GameItemData gameItemData)
        {
            // Statuses are restored first, then the item fields.
            base.SetStorageData(gameItemData);
            this.IsAcquired = gameItemData.IsAcquired;
            this.AcquiredIndex = gameItemData.AcquiredIndex;
            this.ConsumeCount = gameItemData.ConsumeCount;
        }
    }
}

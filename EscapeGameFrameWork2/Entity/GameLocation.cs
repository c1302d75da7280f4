/*
 * A game entity for a location, adding only the scenario's IsStart flag and location-typed storage
 * wrappers around the base save and load.
 */
using EscapeGameFrameWork2.Scenario.Entity;
using EscapeGameFrameWork2.Storage;

namespace EscapeGameFrameWork2.Entity
{
    class GameLocation : GameEntityBase
    {
        private GameLocationParam locParam;
        private GameManager mgr;

        internal bool IsStart { get { return this.locParam.IsStart; } }

        internal GameLocation(GameLocationParam locParam, GameManager mgr) : base(locParam, mgr)
        {
            this.locParam = locParam;
            this.mgr = mgr;
        }

        /// <summary>
        /// Builds a fresh location from the source's scenario data and manager: statuses start at
        /// their scenario values and new actions are created, so the source's current state is not
        /// carried over.
        /// </summary>
        internal GameLocation(GameLocation src) : base(src.locParam, src.mgr)
        {
            this.locParam = src.locParam;
            this.mgr = src.mgr;
        }

        internal override void Reset()
        {
            base.Reset();
        }

        internal GameLocationData GetStorageData()
        {
            return new GameLocationData(base.GetStorageData());
        }

        internal void SetStorageData(GameLocationData gameLocationData)
        {
            base.SetStorageData(gameLocationData);
        }
    }
}

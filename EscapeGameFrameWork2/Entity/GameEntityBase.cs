/*
 * Runtime state and behaviour shared by scenario entities. The constructor turns a
 * GameEntityBaseParam into several parts: one base GameStatus, a set of layer GameStatus objects
 * keyed by name, and GameActionBase objects. The actions are sorted into four movement lists, an
 * item-pickup-end list and a general list. Tap events, timer events and move requests all go
 * through checkAndAction, which first checks one list and then runs the actions that passed. The
 * current statuses supply image resource names for display, and Reset, GetStorageData and
 * SetStorageData restore or save those statuses.
 */
using EscapeGameFrameWork2.Action;
using EscapeGameFrameWork2.Scenario.Action;
using EscapeGameFrameWork2.Scenario.Entity;
using EscapeGameFrameWork2.Storage;
using EscapeGameFrameWork2.Event;
using System.Collections.Generic;
using System;

namespace EscapeGameFrameWork2.Entity
{
    abstract class GameEntityBase
    {
        /// <summary>
        /// Scenario definition kept for the entity's lifetime; Name, DisplayName and
        /// DownDisplayAlignment read it on every call rather than copying the values.
        /// </summary>
        private GameEntityBaseParam initParam;

        internal string Name { get { return this.initParam.Name; } }
        internal string DisplayName
        {
            get
            {
                // A missing DisplayName falls back to Name.
                if (this.initParam.DisplayName == null) return this.initParam.Name;
                return this.initParam.DisplayName;
            }
        }
        /// <summary>
        /// Built from the scenario's BaseStatus in the constructor and returned to its initial
        /// state by Reset.
        /// </summary>
        internal GameStatus BaseStatus;
        /// <summary>
        /// True when at least one up-move action reports IsReady; an entity with no up-move actions
        /// is not movable that way. The other three directions follow the same rule with their own
        /// lists.
        /// </summary>
        internal bool IsUpMovable
        {
            get
            {
                if (this.upMoveActionList == null) return false;
                else return this.upMoveActionList.Find(a => a.IsReady) != null;
            }
        }
        internal bool IsDownMovable
        {
            get
            {
                if (this.downMoveActionList == null) return false;
                else return this.downMoveActionList.Find(a => a.IsReady) != null;
            }
        }
        internal bool IsLeftMovable
        {
            get
            {
                if (this.leftMoveActionList == null) return false;
                else return this.leftMoveActionList.Find(a => a.IsReady) != null;
            }
        }
        internal bool IsRightMovable
        {
            get
            {
                if (this.rightMoveActionList == null) return false;
                else return this.rightMoveActionList.Find(a => a.IsReady) != null;
            }
        }
        /// <summary>
        /// Layer statuses keyed by scenario name; names must be unique because the constructor uses
        /// Dictionary.Add, and SetStorageData looks saved layers up by these keys.
        /// </summary>
        internal Dictionary<string, GameStatus> LayerStatusList;
        /// <summary>
        /// Each action list keeps scenario order, and the list an action belongs to is fixed at
        /// construction by its runtime type.
        /// </summary>
        private List<GameActionBase> upMoveActionList;
        private List<GameActionBase> downMoveActionList;
        private List<GameActionBase> leftMoveActionList;
        private List<GameActionBase> rightMoveActionList;
        private List<GameActionBase> itemPickupEndActionList;
        private List<GameActionBase> actionList;
        internal string DownDisplayAlignment { get { return initParam.DownDisplayAlignment; } }
        /// <summary>
        /// Only the first name in the base status's current list is used here.
        /// </summary>
        internal string CurrentBaseStatusImageResourceName { get { return BaseStatus.GetCurrentStatusImageResourceNameList[0]; } }
        internal string CurrentBaseStatusDefaultImageResourceName { get { return BaseStatus.GetCurrentStatusDefaultImageResourceNameList[0]; } }
        /// <summary>
        /// Concatenates the current image names of every layer in dictionary enumeration order, so
        /// a layer with two names contributes two entries; no layers gives an empty array.
        /// </summary>
        internal string[] CurrentLayerStatusImageResourceNameArray {
            get
            {
                List<string> resultList = new List<string>();
                if (this.LayerStatusList == null) return resultList.ToArray();
                foreach (GameStatus gameStatus in LayerStatusList.Values)
                {
                    resultList.AddRange(gameStatus.GetCurrentStatusImageResourceNameList);
                }
                return resultList.ToArray();
            }
        }
        /// <summary>
        /// Same concatenation as above, using each layer's default image names.
        /// </summary>
        internal string[] CurrentLayerStatusDefaultImageResourceNameArray
        {
            get
            {
                List<string> resultList = new List<string>();
                if (this.LayerStatusList == null) return resultList.ToArray();
                foreach (GameStatus gameStatus in LayerStatusList.Values)
                {
                    resultList.AddRange(gameStatus.GetCurrentStatusDefaultImageResourceNameList);
                }
                return resultList.ToArray();
            }
        }

        /// <summary>
        /// mgr is only handed on to GameActionFactory here, once per scenario action.
        /// </summary>
        internal GameEntityBase(GameEntityBaseParam initParam, GameManager mgr)
        {
            this.initParam = initParam;

            this.BaseStatus = new GameStatus(initParam.BaseStatus);

            this.LayerStatusList = new Dictionary<string, GameStatus>();
            // A duplicate layer name makes Add throw ArgumentException.
            foreach (GameStatusParam statusParam in initParam.LayerStatusList)
            {
                this.LayerStatusList.Add(statusParam.Name, new GameStatus(statusParam));
            }

            this.upMoveActionList = new List<GameActionBase>();
            this.downMoveActionList = new List<GameActionBase>();
            this.leftMoveActionList = new List<GameActionBase>();
            this.rightMoveActionList = new List<GameActionBase>();
            this.itemPickupEndActionList = new List<GameActionBase>();
            this.actionList = new List<GameActionBase>();
            foreach (GameActionParam actionParam in initParam.ActionList)
            {
                // The first matching type test wins, and any action not of the five special types
                // goes to the general list used for tap and timer events.
                GameActionBase action = GameActionFactory.Create(actionParam, mgr);
                if (action is GameUpMoveAction) this.upMoveActionList.Add(action);
                else if (action is GameDownMoveAction) this.downMoveActionList.Add(action);
                else if (action is GameLeftMoveAction) this.leftMoveActionList.Add(action);
                else if (action is GameRightMoveAction) this.rightMoveActionList.Add(action);
                else if (action is GameItemPickupEndAction) this.itemPickupEndActionList.Add(action);
                else this.actionList.Add(action);
            }
        }

        /// <summary>
        /// Tap and timer events share one path: each action in the general list receives these same
        /// event args in DoCheck and DoAction.
        /// </summary>
        internal void OnImagePointAndClick(object sender, GamePointAndClickEventArgs e)
        {
            this.onEventOccured(sender, e);
        }

        internal void OnTimerCompleted(object sender, GameTimerEventArgs e)
        {
            this.onEventOccured(sender, e);
        }

        private void onEventOccured(object sender, EventArgs e)
        {
            this.checkAndAction(this.actionList, e);
        }

        internal void OnUpMoveRequired()
        {
            // Move requests carry no event data, so the move actions receive null as their
            // EventArgs.
            this.checkAndAction(this.upMoveActionList, null);
        }

        internal void OnDownMoveRequired()
        {
            this.checkAndAction(this.downMoveActionList, null);
        }

        internal void OnLeftMoveRequired()
        {
            this.checkAndAction(this.leftMoveActionList, null);
        }

        internal void OnRightMoveRequired()
        {
            this.checkAndAction(this.rightMoveActionList, null);
        }

        internal void OnItemPickupEndRequired()
        {
            this.checkAndAction(this.itemPickupEndActionList, null);
        }

        /// <summary>
        /// Two passes: every DoCheck runs against the state before any DoAction, so an action that
        /// changes statuses cannot enable or disable another action in the same call. Example: if A
        /// and B both pass, A runs then B, in list order; if only B passes, only B runs. An empty
        /// list does nothing.
        /// </summary>
        private void checkAndAction(List<GameActionBase> actionList, EventArgs e)
        {
            List<GameActionBase> readyActionList = new List<GameActionBase>();
            foreach (GameActionBase gameAction in actionList)
            {
                if (gameAction.DoCheck(e))
                {
                    readyActionList.Add(gameAction);
                }
            }
            foreach (GameActionBase gameAction in readyActionList)
            {
                gameAction.DoAction(e);
            }
        }

        /// <summary>
        /// Returns the base status and every layer status to their initial state; actions are left
        /// as built. Overrides call this first.
        /// </summary>
        internal virtual void Reset()
        {
            this.BaseStatus.Reset();
            foreach (GameStatus layerStatus in this.LayerStatusList.Values)
            {
                layerStatus.Reset();
            }
        }

        /// <summary>
        /// Snapshot of the name, the base status and every layer status; subclasses wrap it in
        /// their own data type.
        /// </summary>
        protected GameEntityBaseData GetStorageData()
        {
            GameEntityBaseData retData = new GameEntityBaseData();
            retData.Name = this.Name;
            retData.BaseStatusData = this.BaseStatus.GetStorageData();
            retData.LayerStatusList = new List<GameStatusData>();
            foreach (GameStatus gameStatus in this.LayerStatusList.Values)
            {
                retData.LayerStatusList.Add(gameStatus.GetStorageData());
            }
            return retData;
        }

        /// <summary>
        /// Only layers named in the saved data are restored, and the others keep their current
        /// state. A saved layer name absent from LayerStatusList makes the indexer throw
        /// KeyNotFoundException.
        /// </summary>
        internal void SetStorageData(GameEntityBaseData data)
        {
            this.BaseStatus.SetStorageData(data.BaseStatusData);
            for (int i = 0; i < data.LayerStatusList.Count; i++)
            {
                this.LayerStatusList[data.LayerStatusList[i].Name].SetStorageData(data.LayerStatusList[i]);
            }
        }
    }
}

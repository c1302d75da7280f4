/*
 * Central state holder for an escape game, bindable from Xamarin.Forms views. The constructor
 * builds locations and items from a scenario. The active entity is the picked-up item if there is
 * one, otherwise the current location. The public On... handlers pass UI input to that entity
 * unless operations are disabled. Locations and items call back into the internal methods, which
 * change state, raise events and recompute the movability flags. The active entity stays null
 * until Reset, UpdateCurrentLocation or a successful load runs, so one of these must come before
 * any input or image query. Save and load turn location, item and hint state into XML in local
 * storage, encrypted when a key is given.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Plugin.NetStandardStorage.Implementations;
using System.IO;
using System.Xml.Serialization;
using Plugin.NetStandardStorage.Abstractions.Interfaces;
using System.Linq;
using EscapeGameFrameWork2.Util;
using EscapeGameFrameWork2.Event;
using EscapeGameFrameWork2.Storage;
using EscapeGameFrameWork2.Resource;
using EscapeGameFrameWork2.Scenario;
using EscapeGameFrameWork2.Scenario.Entity;
using EscapeGameFrameWork2.Entity;
using EscapeGameFrameWork2.Hint;

namespace EscapeGameFrameWork2
{
    /// <summary>
    /// Derives from BindableObject so views can bind to the flags, selection, volume and message
    /// properties below.
    /// </summary>
    public class GameManager : BindableObject
    {
        /// <summary>
        /// Keyed by each GameLocation's Name; Dictionary.Add throws at construction if two scenario
        /// locations share a name.
        /// </summary>
        internal Dictionary<string, GameLocation> LocationList;
        /// <summary>
        /// Keyed by the scenario item param's Name; duplicates throw in the constructor just as
        /// locations do.
        /// </summary>
        internal Dictionary<string, GameItem> ItemList;
        /// <summary>
        /// Built from the hint params in the constructor; it supplies HintMessage and the hint part
        /// of saved data.
        /// </summary>
        internal GameHintManager HintMgr;

        /// <summary>
        /// Set by Reset to the start location, by UpdateCurrentLocation and by a load. It must name
        /// a key of LocationList whenever no item is picked up, because invalidateActiveEntity
        /// looks it up there.
        /// </summary>
        private string currentLocationName;
        /// <summary>
        /// Maps resource names to image params. Every lookup uses the indexer, so a name missing
        /// here throws KeyNotFoundException.
        /// </summary>
        private Dictionary<string, GameResourceParam> imageResourceList;
        /// <summary>
        /// Either ItemList[currentPickupItemName] or LocationList[currentLocationName], as chosen
        /// by invalidateActiveEntity; null before its first run.
        /// </summary>
        private GameEntityBase activeEntity;
        /// <summary>
        /// Non-null while an item is picked up; it then takes precedence over the location as the
        /// active entity.
        /// </summary>
        private string currentPickupItemName;
        /// <summary>
        /// When true, every public On... input handler returns at once. Save, load and
        /// operation-limiting timers set it.
        /// </summary>
        private bool isDisableOperation;
        /// <summary>
        /// Holds the pending timer's name; a non-null value makes further StartTimer calls do
        /// nothing.
        /// </summary>
        private string timerName;
        private IGameAudioPlayer audioPlayer;

        public event GameActiveEntityUpdateEventHandler ActiveEntityUpdated;
        public event GameLocationStatusChangeEventHandler LocationStatusUpdated;
        public event GameItemAcquireEventHandler ItemAcquired;
        public event GameItemSelectEventHandler ItemSelected;
        public event GameItemPickupEventHandler ItemPickuped;
        public event GameItemConsumeEventHandler ItemConsumed;
        public event GameItemStatusChangeEventHandler ItemStatusUpdated;
        public event GameTimerStartBeforeStartEventHandler TimerStartBefore;
        public event GameTimerCompletedEventHandler TimerCompleted;
        public event GameDataSaveCompletedEventHandler DataSaveCompleted;
        public event GameDataSaveFailedEventHandler DataSaveFailed;
        public event GameDataLoadCompletedEventHandler DataLoadCompleted;
        public event GameDataLoadFailedEventHandler DataLoadFailed;
        public event GameMessageUpdatedEventHandler MessageUpdated;
        public event GameStartEventHandler Started;
        public event GameEndEventHandler Ended;

        /// <summary>
        /// The movability properties are OneWay. Only invalidateActiveEntity writes them, copying
        /// them from the active entity.
        /// </summary>
        private static readonly BindableProperty IsUpMovableProperty = BindableProperty.Create(
            "IsUpMovable",
            typeof(bool),
            typeof(GameManager),
            false,
            BindingMode.OneWay
        );

        /// <summary>
        /// Start, Center and End split the active entity's single down flag by its
        /// DownDisplayAlignment. At most one of the three is true, and an alignment outside these
        /// three sets none of them.
        /// </summary>
        private static readonly BindableProperty IsDownMovableStartProperty = BindableProperty.Create(
            "IsDownMovableStart",
            typeof(bool),
            typeof(GameManager),
            false,
            BindingMode.OneWay
        );

        private static readonly BindableProperty IsDownMovableCenterProperty = BindableProperty.Create(
            "IsDownMovableCenter",
            typeof(bool),
            typeof(GameManager),
            false,
            BindingMode.OneWay
        );

        private static readonly BindableProperty IsDownMovableEndProperty = BindableProperty.Create(
            "IsDownMovableEnd",
            typeof(bool),
            typeof(GameManager),
            false,
            BindingMode.OneWay
        );

        private static readonly BindableProperty IsLeftMovableProperty = BindableProperty.Create(
            "IsLeftMovable",
            typeof(bool),
            typeof(GameManager),
            false,
            BindingMode.OneWay
        );

        private static readonly BindableProperty IsRightMovableProperty = BindableProperty.Create(
            "IsRightMovable",
            typeof(bool),
            typeof(GameManager),
            false,
            BindingMode.OneWay
        );

        /// <summary>
        /// Set only through the CurrentSelectedItemName setter, which also keeps the display name
        /// in step.
        /// </summary>
        private static readonly BindableProperty CurrentSelectedItemNameProperty = BindableProperty.Create(
            "CurrentSelectedItemName",
            typeof(string),
            typeof(GameManager),
            null,
            BindingMode.OneWay
        );
        private static readonly BindableProperty CurrentSelectedItemDisplayNameProperty = BindableProperty.Create(
            "CurrentSelectedItemDisplayName",
            typeof(string),
            typeof(GameManager),
            null,
            BindingMode.OneWay
        );
        /// <summary>
        /// Text shown as the selected item's display name when nothing is selected; "---" unless a
        /// view or caller changes it.
        /// </summary>
        private static readonly BindableProperty NoItemSelectedDisplayNameProperty = BindableProperty.Create(
            "NoItemSelectedDisplayName",
            typeof(string),
            typeof(GameManager),
            "---",
            BindingMode.OneWay
        );

        public bool IsUpMovable
        {
            get => (bool)(GetValue(IsUpMovableProperty));
            private set => SetValue(IsUpMovableProperty, value);
        }

        public bool IsDownMovableStart
        {
            get => (bool)(GetValue(IsDownMovableStartProperty));
            private set => SetValue(IsDownMovableStartProperty, value);
        }

        public bool IsDownMovableCenter
        {
            get => (bool)(GetValue(IsDownMovableCenterProperty));
            private set => SetValue(IsDownMovableCenterProperty, value);
        }

        public bool IsDownMovableEnd
        {
            get => (bool)(GetValue(IsDownMovableEndProperty));
            private set => SetValue(IsDownMovableEndProperty, value);
        }

        public bool IsLeftMovable
        {
            get => (bool)(GetValue(IsLeftMovableProperty));
            private set => SetValue(IsLeftMovableProperty, value);
        }

        public bool IsRightMovable
        {
            get => (bool)(GetValue(IsRightMovableProperty));
            private set => SetValue(IsRightMovableProperty, value);
        }

        public string CurrentSelectedItemName
        {
            get => (string)(GetValue(CurrentSelectedItemNameProperty));
            // Unknown names are ignored and leave both properties unchanged. A known name shows
            // that item's DisplayName, and null shows NoItemSelectedDisplayName. For example,
            // setting null after "key" shows "---" by default.
            set
            {
                if (value != null && !ItemList.ContainsKey(value))
                {
                    return;
                }
                SetValue(CurrentSelectedItemNameProperty, value);
                CurrentSelectedItemDisplayName = value != null ? ItemList[value].DisplayName : NoItemSelectedDisplayName;
            }
        }

        public string DefaultDownDisplayAlignment { get; set; } = "Center";

        public string CurrentSelectedItemDisplayName
        {
            get => (string)(GetValue(CurrentSelectedItemDisplayNameProperty));
            private set => SetValue(CurrentSelectedItemDisplayNameProperty, value);
        }

        public string NoItemSelectedDisplayName
        {
            get => (string)(GetValue(NoItemSelectedDisplayNameProperty));
            set => SetValue(NoItemSelectedDisplayNameProperty, value);
        }

        private static readonly BindableProperty IsItemPickupedProperty = BindableProperty.Create(
            "IsItemPickuped",
            typeof(bool),
            typeof(GameManager),
            false,
            BindingMode.OneWay
        );
        public bool IsItemPickuped
        {
            get => (bool)(GetValue(IsItemPickupedProperty));
            private set => SetValue(IsItemPickupedProperty, value);
        }

        /// <summary>
        /// TwoWay so a settings view can toggle it; the setter also passes the value on to the
        /// audio player.
        /// </summary>
        private static readonly BindableProperty IsBgmMutedProperty = BindableProperty.Create(
            "IsBgmMuted",
            typeof(bool),
            typeof(GameManager),
            false,
            BindingMode.TwoWay
        );
        public bool IsBgmMuted
        {
            get => (bool)(GetValue(IsBgmMutedProperty));
            set
            {
                SetValue(IsBgmMutedProperty, value);
                audioPlayer.IsBgmMuted = value;
            }
        }

        private static readonly BindableProperty BgmVolumeProperty = BindableProperty.Create(
            "BgmVolume",
            typeof(double),
            typeof(GameManager),
            0.0,
            BindingMode.TwoWay
        );
        /// <summary>
        /// The getter reads the player's current volume rather than the stored bindable value. The
        /// setter stores the value for bindings even when there is no player.
        /// </summary>
        public double BgmVolume
        {
            get
            {
                return audioPlayer.BgmVolume;
            }
            set
            {
                if (audioPlayer != null)
                {
                    audioPlayer.BgmVolume = value;
                }
                SetValue(BgmVolumeProperty, value);
            }
        }

        private static readonly BindableProperty IsSeMutedProperty = BindableProperty.Create(
            "IsSeMuted",
            typeof(bool),
            typeof(GameManager),
            false,
            BindingMode.TwoWay
        );
        /// <summary>
        /// Mirrors IsBgmMuted for sound effects: it stores the value and passes it to the audio
        /// player.
        /// </summary>
        public bool IsSeMuted
        {
            get => (bool)(GetValue(IsSeMutedProperty));
            set
            {
                SetValue(IsSeMutedProperty, value);
                this.audioPlayer.IsSeMuted = value;
            }
        }
        private static readonly BindableProperty SeVolumeProperty = BindableProperty.Create(
            "SeVolume",
            typeof(double),
            typeof(GameManager),
            0.0,
            BindingMode.TwoWay
        );
        /// <summary>
        /// Reads the player's volume and writes through to it when a player exists, the same as
        /// BgmVolume.
        /// </summary>
        public double SeVolume
        {
            get { return this.audioPlayer.SeVolume; }
            set
            {
                if (audioPlayer != null)
                {
                    audioPlayer.SeVolume = value;
                }
                SetValue(SeVolumeProperty, value);
            }
        }

        /// <summary>
        /// MaxVolume, MinVolume and DefaultVolume keep their creation defaults of 1.0, 0.0 and 0.5,
        /// since nothing here calls their private setters.
        /// </summary>
        private static readonly BindableProperty MaxVolumeProperty = BindableProperty.Create(
            "MaxVolume",
            typeof(double),
            typeof(GameManager),
            1.0,
            BindingMode.OneWay
        );
        public double MaxVolume
        {
            get => (double)(GetValue(MaxVolumeProperty));
            private set => SetValue(MaxVolumeProperty, value);
        }

        private static readonly BindableProperty MinVolumeProperty = BindableProperty.Create(
            "MinVolume",
            typeof(double),
            typeof(GameManager),
            0.0,
            BindingMode.OneWay
        );
        public double MinVolume
        {
            get => (double)(GetValue(MinVolumeProperty));
            private set => SetValue(MinVolumeProperty, value);
        }

        private static readonly BindableProperty DefaultVolumeProperty = BindableProperty.Create(
            "DefaultVolume",
            typeof(double),
            typeof(GameManager),
            0.5,
            BindingMode.OneWay
        );
        public double DefaultVolume
        {
            get => (double)(GetValue(DefaultVolumeProperty));
            private set => SetValue(DefaultVolumeProperty, value);
        }

        private static readonly BindableProperty MessageProperty = BindableProperty.Create(
            "Message",
            typeof(string),
            typeof(GameManager),
            null,
            BindingMode.OneWay
        );
        public string Message
        {
            get => (string)(GetValue(MessageProperty));
            // Each set raises MessageUpdated, even when the new value equals the old one; Reset
            // sets it to null.
            set
            {
                SetValue(MessageProperty, value);
                MessageUpdated?.Invoke(this,new GameMessageUpdateEventArgs(value));
            }
        }

        private static readonly BindableProperty HintMessageProperty = BindableProperty.Create(
            "HintMessage",
            typeof(string),
            typeof(GameManager),
            null,
            BindingMode.OneWay
        );
        /// <summary>
        /// Computed on each read from the hint manager; it is null when there is no hint manager.
        /// </summary>
        public string HintMessage
        {
            get => HintMgr?.GetCurrentMessage();
        }

        /// <summary>
        /// Resolves the active entity's current base image name through imageResourceList.
        /// </summary>
        public GameResourceParam ActiveBaseStatusImageInfo
        {
            get => imageResourceList[activeEntity.CurrentBaseStatusImageResourceName];
        }

        /// <summary>
        /// Builds the active entity's layer images in array order and skips null or empty names.
        /// For example, ["a", "", "b"] yields the params for "a" and "b".
        /// </summary>
        public GameResourceParam[] ActiveLayerStatusImageInfoArray
        {
            get
            {
                List<GameResourceParam> list = new List<GameResourceParam>();
                foreach (string resourceName in activeEntity.CurrentLayerStatusImageResourceNameArray)
                {
                    if( !String.IsNullOrEmpty(resourceName) )
                    {
                        list.Add(imageResourceList[resourceName]);
                    }
                }
                return list.ToArray();
            }
        }

        /// <summary>
        /// Returned by the item image getters for null, unknown or not-yet-acquired items.
        /// </summary>
        public GameResourceParam ItemNotAcquireImageInfo { get; set; }

        public string LanguageCode { get; private set; }

        /// <summary>
        /// Orders by AcquiredIndex, highest first, so the latest item acquired comes first. Indices
        /// 0, 2 and 1 give the names in the order 2, 1, 0.
        /// </summary>
        public string[] ItemNameArrayOrderByAcquiredIndex
        {
            get
            {
                return this.ItemList.Values.OrderByDescending(i => i.AcquiredIndex).Select(i => i.Name).ToArray();
            }
        }

        /// <summary>
        /// Does not choose an active entity or the start location; the caller must run Reset,
        /// UpdateCurrentLocation or a load before input arrives.
        /// </summary>
        public GameManager(string languageCode, GameScenario scenario, Dictionary<string, GameResourceParam> imageResourceList, IGameAudioPlayer iAudio, List<GameHintParam> hintParamList)
        {
            this.LanguageCode = languageCode;
            this.LocationList = new Dictionary<string, GameLocation>();
            foreach (GameLocationParam param in scenario.LocationList)
            {
                GameLocation target = new GameLocation(param, this);
                this.LocationList.Add(target.Name, target);
            }
            this.ItemList = new Dictionary<string, GameItem>();
            foreach (GameItemParam param in scenario.ItemList)
            {
                GameItem target = new GameItem(param, this);
                this.ItemList.Add(param.Name, target);
            }
            this.HintMgr = new GameHintManager(hintParamList);
            this.imageResourceList = imageResourceList;
            this.audioPlayer = iAudio;
        }

        /// <summary>
        /// Only GamePointAndClickEventArgs reach the entity, but the active entity and its flags
        /// are recomputed for any args, because the click may have changed state.
        /// </summary>
        public void OnActiveImagePointAndClick(object sender, EventArgs e)
        {
            if (this.isDisableOperation)
            {
                return;
            }
            GamePointAndClickEventArgs arg = e as GamePointAndClickEventArgs;
            if (arg != null)
            {
                activeEntity.OnImagePointAndClick(sender, arg);
            }
            this.invalidateActiveEntity();
        }

        public void OnResetRequired()
        {
            if (this.isDisableOperation)
            {
                return;
            }
            Reset();
        }

        /// <summary>
        /// Restores the initial game state and then rebuilds the active entity from the start
        /// location.
        /// </summary>
        internal void Reset()
        {
            // Forgets a pickup first, so PickupItem(null) below runs no pickup-end actions on the
            // reset state.
            this.currentPickupItemName = null;
            foreach (GameItem item in this.ItemList.Values)
            {
                item.Reset();
            }
            foreach (GameLocation location in this.LocationList.Values)
            {
                location.Reset();
                // If several locations have IsStart, the last one enumerated wins. If none has it,
                // currentLocationName keeps its old value.
                if (location.IsStart)
                {
                    this.currentLocationName = location.Name;
                }
            }
            this.HintMgr.Reset();
            // Clears the pickup flag, recomputes the active entity and raises ItemPickuped with
            // null.
            PickupItem(null);
            // Clears the selection and raises ItemSelected with null.
            SelectItem(null);
            this.Message = null;
            this.invalidateActiveEntity();
        }

        public void PlayBgm()
        {
            this.audioPlayer.PlayBgm();
        }

        public void StopBgm()
        {
            this.audioPlayer.StopBgm();
        }

        public void PlaySe(string resourceName)
        {
            this.audioPlayer.PlaySe(resourceName);
        }

        public void OnUpMoveRequired()
        {
            if (this.isDisableOperation)
            {
                return;
            }
            if (!this.IsUpMovable)
            {
                return;
            }
            // IsUpMovable mirrors the active entity, so the call reaches it only when it reports
            // that it can move up.
            activeEntity.OnUpMoveRequired();
        }

        public void OnDownMoveRequired()
        {
            if (this.isDisableOperation)
            {
                return;
            }
            // Moving down is allowed when any one of the three alignment flags is set, whatever
            // the alignment.
            if (!this.IsDownMovableStart && !IsDownMovableCenter && !IsDownMovableEnd)
            {
                return;
            }
            activeEntity.OnDownMoveRequired();
        }

        public void OnLeftMoveRequired()
        {
            if (this.isDisableOperation)
            {
                return;
            }
            if (!this.IsLeftMovable)
            {
                return;
            }
            activeEntity.OnLeftMoveRequired();
        }

        public void OnRightMoveRequired()
        {
            if (this.isDisableOperation)
            {
                return;
            }
            if (!this.IsRightMovable)
            {
                return;
            }
            activeEntity.OnRightMoveRequired();
        }

        /// <summary>
        /// Raises the event first, then recomputes the active entity, so a status change that
        /// alters movability or images reaches bound views.
        /// </summary>
        internal void OnLocationStatusUpdated(string name)
        {
            LocationStatusUpdated?.Invoke(this, new GameLocationStatusChangeEventArgs(name));
            this.invalidateActiveEntity();
        }

        /// <summary>
        /// Same order as for locations: the item status event comes first, then the active entity
        /// is recomputed.
        /// </summary>
        internal void OnItemStatusUpdated(string name)
        {
            ItemStatusUpdated?.Invoke(this, new GameItemStatusChangeEventArgs(name));
            this.invalidateActiveEntity();
        }

        public void SavePlayingData(string fileName, string key = null, bool isNotify = true)
        {
            // Blocks input while the state is captured. The finally block re-enables input even
            // when the catch returns.
            this.isDisableOperation = true;

            try
            {
                // ReplaceExisting overwrites an earlier save with the same file name.
                IFile file = new FileSystem().LocalStorage.CreateFile(fileName, Plugin.NetStandardStorage.Abstractions.Types.CreationCollisionOption.ReplaceExisting);
                GameWorldData gameWorldData = new GameWorldData();
                gameWorldData.CurrentLocationName = this.currentLocationName;
                gameWorldData.LocationDataList = new List<GameLocationData>();
                foreach (GameLocation location in this.LocationList.Values)
                {
                    gameWorldData.LocationDataList.Add(location.GetStorageData());
                }
                gameWorldData.ItemDataList = new List<GameItemData>();
                foreach (GameItem item in this.ItemList.Values)
                {
                    gameWorldData.ItemDataList.Add(item.GetStorageData());
                }
                // Locations, items and hints are all captured, together with the current location
                // name. The pickup and selection are not saved.
                gameWorldData.HintDataList = this.HintMgr.GetStorageData();
                XmlSerializer serializer = new XmlSerializer(typeof(GameWorldData));
                using (var sw = new StringWriter())
                {
                    serializer.Serialize(sw, gameWorldData);
                    // Without a key the XML is written as plain text; with one it is passed
                    // through GameCrypto.Encrypt first.
                    if (key == null)
                    {
                        file.WriteAllText(sw.ToString());
                    }
                    else
                    {
                        file.WriteAllText(GameCrypto.Encrypt(sw.ToString(), key));
                    }
                }
            }
            catch (Exception)
            {
                // Any exception from file creation, serializing or encrypting ends here. isNotify
                // false suppresses both the failure and the success event.
                if (isNotify)
                {
                    DataSaveFailed?.Invoke(this, new GameDataEventArgs(GameDataEventArgs.OpeResult.FAILED));
                }
                return;
            }
            finally
            {
                this.isDisableOperation = false;
            }

            // Reached only after the finally block has re-enabled input, so success handlers may
            // start new operations.
            if (isNotify)
            {
                DataSaveCompleted?.Invoke(this, new GameDataEventArgs(GameDataEventArgs.OpeResult.SUCCESS));
            }
        }

        public void LoadPlayingData(string fileName, string key = null)
        {
            // Disables input for the whole load. Every return path still runs the finally block
            // that re-enables it.
            this.isDisableOperation = true;

            try
            {
                IFile file = null;
                try
                {
                    file = new FileSystem().LocalStorage.GetFile(fileName);
                }
                catch (FileNotFoundException)
                {
                    // A missing file reports FILE_NO_EXISTS instead of the generic FAILED result.
                    DataLoadFailed?.Invoke(this, new GameDataEventArgs(GameDataEventArgs.OpeResult.FILE_NO_EXISTS));
                    return;
                }
                string xmlText = null;
                string fileText;
                // The file is read as UTF-8 before any decryption.
                using (var reader = new StreamReader(file.Open(FileAccess.Read), System.Text.Encoding.UTF8))
                {
                    fileText = reader.ReadToEnd();
                }
                if (key == null)
                {
                    xmlText = fileText;
                }
                else
                {
                    // The key must match the one used in SavePlayingData. Any exception thrown
                    // while decrypting or deserializing is reported as FAILED.
                    xmlText = GameCrypto.Decrypt(fileText, key);
                }

                XmlSerializer serializer = new XmlSerializer(typeof(GameWorldData));
                using (var sr = new StringReader(xmlText))
                {
                    GameWorldData gameWorldData = serializer.Deserialize(sr) as GameWorldData;
                    if (gameWorldData != null)
                    {
                        // Forgets a pickup first, so PickupItem(null) below runs no pickup-end
                        // actions on the loaded state.
                        this.currentPickupItemName = null;
                        // Saved entries are applied by name. A saved name missing from
                        // LocationList or ItemList throws and reports FAILED. Locations and items
                        // absent from the file keep their current state.
                        for (int i = 0; i < gameWorldData.LocationDataList.Count; i++)
                        {
                            this.LocationList[gameWorldData.LocationDataList[i].Name].SetStorageData(gameWorldData.LocationDataList[i]);
                        }
                        for (int i = 0; i < gameWorldData.ItemDataList.Count; i++)
                        {
                            this.ItemList[gameWorldData.ItemDataList[i].Name].SetStorageData(gameWorldData.ItemDataList[i]);
                        }
                        this.HintMgr.SetStorageData(gameWorldData.HintDataList);
                        // Clears the pickup and selection, which the save format does not record.
                        PickupItem(null);
                        SelectItem(null);
                        // Runs last so the recomputed active entity is the loaded location, now
                        // that no item is picked up.
                        this.UpdateCurrentLocation(gameWorldData.CurrentLocationName);
                    }
                    else
                    {
                        // A null deserialization result is turned into an exception so it follows
                        // the same FAILED path as any other error.
                        throw new Exception("Failed to Deserialize(GameWorldData)!");
                    }
                }
            }
            catch (Exception)
            {
                DataLoadFailed?.Invoke(this, new GameDataEventArgs(GameDataEventArgs.OpeResult.FAILED));
                return;
            }
            finally
            {
                this.isDisableOperation = false;
            }
            // Raised only after input has been re-enabled in the finally block.
            DataLoadCompleted?.Invoke(this, new GameDataEventArgs(GameDataEventArgs.OpeResult.SUCCESS));
        }

        /// <summary>
        /// The name must be a key of LocationList unless an item is picked up, because
        /// invalidateActiveEntity looks it up at once.
        /// </summary>
        public void UpdateCurrentLocation(string name)
        {
            this.currentLocationName = name;
            this.invalidateActiveEntity();
        }

        /// <summary>
        /// Picks the active entity, copies its movability into the bindable flags and tells
        /// listeners about it.
        /// </summary>
        private void invalidateActiveEntity()
        {
            if (this.currentPickupItemName != null)
            {
                this.activeEntity = this.ItemList[this.currentPickupItemName];
            }
            else
            {
                this.activeEntity = this.LocationList[this.currentLocationName];
            }
            this.IsUpMovable = this.activeEntity.IsUpMovable;
            // Example: IsDownMovable true with alignment "End" sets only End. A null or empty
            // alignment counts as "Center", so only Center is set.
            this.IsDownMovableStart = this.activeEntity.IsDownMovable && string.Equals(this.activeEntity.DownDisplayAlignment, "Start");
            this.IsDownMovableCenter = this.activeEntity.IsDownMovable && (string.IsNullOrEmpty(this.activeEntity.DownDisplayAlignment) || string.Equals(this.activeEntity.DownDisplayAlignment, "Center"));
            this.IsDownMovableEnd = this.activeEntity.IsDownMovable && string.Equals(this.activeEntity.DownDisplayAlignment, "End");
            this.IsLeftMovable = this.activeEntity.IsLeftMovable;
            this.IsRightMovable = this.activeEntity.IsRightMovable;
            // The second argument is true when a location is active and false while an item is
            // picked up.
            this.ActiveEntityUpdated?.Invoke(this, new GameActiveEntityUpdateEventArgs(this.activeEntity.Name, !this.IsItemPickuped));
        }

        /// <summary>
        /// Records that an item was gained or lost. Only the first acquisition assigns an order
        /// index.
        /// </summary>
        internal void SetItemAcquired(string itemName, bool isAcquired)
        {
            ItemList[itemName].IsAcquired = isAcquired;
            if (isAcquired && ItemList[itemName].AcquiredIndex < 0)
            {
                // A new index is one above the highest index among all items. If the highest is 2,
                // this item gets 3. Re-acquiring keeps the old index because the branch needs an
                // index below zero.
                ItemList[itemName].AcquiredIndex = ItemList.Values.Max(item => item.AcquiredIndex) + 1;
            }
            // Losing the selected item clears the selection, so the selection never points at an
            // unheld item.
            if (!isAcquired && string.Equals(itemName, this.CurrentSelectedItemName))
            {
                this.CurrentSelectedItemName = null;
            }
            ItemAcquired?.Invoke(this, new GameItemAcquireEventArgs(itemName, isAcquired));
        }
        
        public void OnItemSelectRequired(string itemName)
        {
            if (this.isDisableOperation)
            {
                return;
            }
            SelectItem(itemName);
        }

        /// <summary>
        /// Unknown names are ignored without an event. null clears the selection and raises
        /// ItemSelected with null.
        /// </summary>
        internal void SelectItem(string itemName)
        {
            if (itemName != null && !ItemList.ContainsKey(itemName))
            {
                return;
            }
            this.CurrentSelectedItemName = itemName;
            ItemSelected?.Invoke(this, new GameItemSelectEventArgs(this.CurrentSelectedItemName));
        }

        public void OnItemPickupRequired(string itemName)
        {
            if (this.isDisableOperation)
            {
                return;
            }
            PickupItem(itemName);
        }

        /// <summary>
        /// Unknown names are ignored. null ends any current pickup, and a known name makes that
        /// item the active entity.
        /// </summary>
        internal void PickupItem(string itemName)
        {
            if (itemName != null && !ItemList.ContainsKey(itemName))
            {
                return;
            }
            // The pickup-end action runs while the item is still the active entity, before the
            // name is cleared. Switching straight from one item to another skips it.
            if (itemName == null && currentPickupItemName != null)
            {
                activeEntity.OnItemPickupEndRequired();
            }
            currentPickupItemName = itemName;
            IsItemPickuped = (currentPickupItemName != null);
            this.invalidateActiveEntity();
            ItemPickuped?.Invoke(this, new GameItemPickupEventArgs(currentPickupItemName));
        }

        /// <summary>
        /// Uses one up one consumption of an item.
        /// </summary>
        internal void ConsumeItem(string itemName)
        {
            // There is no lower bound, so repeated calls can push the count below zero.
            ItemList[itemName].ConsumeCount--;
            // When the count reaches zero or less, the item is deselected only if it was selected.
            // For example, a count of 1 drops to 0 and the selection is cleared.
            if (ItemList[itemName].ConsumeCount <= 0 && string.Equals(this.CurrentSelectedItemName, itemName))
            {
                SelectItem(null);
            }
            ItemConsumed?.Invoke(this, new GameItemConsumeEventArgs(itemName, ItemList[itemName].ConsumeCount));
        }

        /// <summary>
        /// Raises the same ItemConsumed event with the new count, but does not restore a cleared
        /// selection.
        /// </summary>
        internal void UnconsumeItem(string itemName)
        {
            ItemList[itemName].ConsumeCount++;
            ItemConsumed?.Invoke(this, new GameItemConsumeEventArgs(itemName, ItemList[itemName].ConsumeCount));
        }

        /// <summary>
        /// Unlike IsItemAcquired, it throws for null or unknown names instead of returning a
        /// default.
        /// </summary>
        public int GetItemConsumeCount(string itemName)
        {
            return ItemList[itemName].ConsumeCount;
        }

        /// <summary>
        /// Null or unknown names return false instead of throwing.
        /// </summary>
        public bool IsItemAcquired(string itemName)
        {
            if (itemName == null || !this.ItemList.ContainsKey(itemName))
            {
                return false;
            }
            return this.ItemList[itemName].IsAcquired;
        }

        /// <summary>
        /// Resolves the item's CurrentBaseStatusImageResourceName.
        /// GetItemBaseStatusDefaultImageInfo resolves the default variant instead.
        /// </summary>
        [Obsolete("代わりに GetItemBaseStatusDefaultImageInfo() を使用します。")]
        public GameResourceParam GetItemBaseStatusImageInfo(string itemName)
        {
            if (itemName == null || !this.ItemList.ContainsKey(itemName) || !this.ItemList[itemName].IsAcquired)
            {
                return this.ItemNotAcquireImageInfo;
            }
            return this.imageResourceList[this.ItemList[itemName].CurrentBaseStatusImageResourceName];
        }

        /// <summary>
        /// Returns ItemNotAcquireImageInfo for null, unknown or unacquired items; otherwise the
        /// item's default base image.
        /// </summary>
        public GameResourceParam GetItemBaseStatusDefaultImageInfo(string itemName)
        {
            if (itemName == null || !this.ItemList.ContainsKey(itemName) || !this.ItemList[itemName].IsAcquired)
            {
                return this.ItemNotAcquireImageInfo;
            }
            return this.imageResourceList[this.ItemList[itemName].CurrentBaseStatusDefaultImageResourceName];
        }

        /// <summary>
        /// Resolves every entry of CurrentLayerStatusImageResourceNameArray without filtering null
        /// or empty names.
        /// </summary>
        [Obsolete("代わりに GetItemLayerStatusDefaultImageInfoArray() を使用します。")]
        public GameResourceParam[] GetItemLayerStatusImageInfoArray(string itemName)
        {
            if (itemName == null || !this.ItemList.ContainsKey(itemName) || !this.ItemList[itemName].IsAcquired)
            {
                return new GameResourceParam[]{};
            }
            List<GameResourceParam> list = new List<GameResourceParam>();
            foreach (string resourceName in this.ItemList[itemName].CurrentLayerStatusImageResourceNameArray)
            {
                list.Add(this.imageResourceList[resourceName]);
            }
            return list.ToArray();
        }

        /// <summary>
        /// Returns an empty array for null, unknown or unacquired items. Empty names in the default
        /// layer array are skipped, as in ActiveLayerStatusImageInfoArray.
        /// </summary>
        public GameResourceParam[] GetItemLayerStatusDefaultImageInfoArray(string itemName)
        {
            if (itemName == null || !this.ItemList.ContainsKey(itemName) || !this.ItemList[itemName].IsAcquired)
            {
                return new GameResourceParam[] { };
            }
            List<GameResourceParam> list = new List<GameResourceParam>();
            foreach (string resourceName in this.ItemList[itemName].CurrentLayerStatusDefaultImageResourceNameArray)
            {
                if( !string.IsNullOrEmpty(resourceName) )
                {
                    list.Add(this.imageResourceList[resourceName]);
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// Runs a single one-shot timer. A call made while another timer is pending is dropped, not
        /// queued, and gets no events.
        /// </summary>
        internal void StartTimer(string timerName, double timerMs, bool isLimitOperation)
        {
            if (this.timerName != null)
            {
                return;
            }
            // With isLimitOperation set, input stays blocked until the timer completes.
            if (isLimitOperation)
            {
                this.isDisableOperation = true;
            }
            this.timerName = timerName;
            GameTimerEventArgs args = new GameTimerEventArgs(timerName);
            // TimerStartBefore fires before the timer is scheduled. The same args object is later
            // passed to TimerCompleted.
            this.TimerStartBefore?.Invoke(this, args);
            Device.StartTimer(
                TimeSpan.FromMilliseconds(timerMs),
                () =>
                {
                    // Completion clears the timer and always re-enables input, even when this
                    // timer did not block it.
                    this.timerName = null;
                    this.isDisableOperation = false;
                    // The entity notified is whichever is active at completion, which may differ
                    // from the one active when the timer started.
                    activeEntity.OnTimerCompleted(this, args);
                    this.TimerCompleted?.Invoke(this, args);
                    // Returning false stops Device.StartTimer from repeating, so the callback runs
                    // once.
                    return false;
                }
            );
        }

        /// <summary>
        /// Passes the given start location name to Started handlers; this method does not change
        /// currentLocationName.
        /// </summary>
        internal void NotifyGameStarted( string newStartLocationName )
        {
            this.Started?.Invoke(this, new GameStartEventArgs(newStartLocationName));
        }

        /// <summary>
        /// Raises Ended only; game state and input are left unchanged.
        /// </summary>
        internal void NotifyGameEnded()
        {
            this.Ended?.Invoke(this, new GameEndEventArgs());
        }

    }
}

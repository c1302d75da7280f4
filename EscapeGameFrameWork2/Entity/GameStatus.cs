/*
 * Runtime state of one entity status: a fixed number of slots, each holding an index into the
 * configured list of possible values, or -1 for a value that is not in that list. Reset fills the
 * slots from the configuration, while the setters and Forward/Rewind move them. The image
 * properties map the slots to image names. GetStorageData and SetStorageData save and restore
 * them, substituting a value's DefaultValue wherever one is set.
 */
using System;
using System.Collections.Generic;

using EscapeGameFrameWork2.Scenario.Entity;
using EscapeGameFrameWork2.Storage;

namespace EscapeGameFrameWork2.Entity
{
    // Conditionを外から参照できないので internal class ではなく class
    class GameStatus
    {
        /// <summary>
        /// Configuration that supplies the value list, slot count, type, cyclic flag and initial
        /// visibility; this class only reads it.
        /// </summary>
        private GameStatusParam initParam;

        // 0番目が最もシーンの手前で，値も手前の状態
        private List<int> currentValIdxList;

        /// <summary>
        /// Empty when the status is hidden, otherwise one image name per held value, index 0 first;
        /// a slot that holds -1 gives null, which the layer lists skip.
        /// </summary>
        internal string[] GetCurrentStatusImageResourceNameList
        {
            get
            {
                List<string> currentImageResourceNameList = new List<string>();

                if (this.IsVisible)
                {
                    for (int i = 0; i < this.currentValIdxList.Count; i++)
                    {
                        currentImageResourceNameList.Add(this.currentValIdxList[i] < 0 ? null : this.initParam.StatusContentsParamList[this.currentValIdxList[i]].ImageResourceName);
                    }
                }

                return currentImageResourceNameList.ToArray();
            }
        }

        internal string[] GetCurrentStatusDefaultImageResourceNameList
        {
            get
            {
                List<string> currentImageResourceNameList = new List<string>();

                if (this.IsVisible)
                {
                    for (int i = 0; i < this.currentValIdxList.Count; i++)
                    {
                        if (this.currentValIdxList[i] < 0)
                        {
                            currentImageResourceNameList.Add(null);
                            continue;
                        }
                        // A value that has a DefaultValue shows the image of the value it names
                        // instead, so a slot holding it is drawn as that default. The named value
                        // must exist, because a GetValueIdx result of -1 would index out of range.
                        string strDefaultVal = this.initParam.StatusContentsParamList[this.currentValIdxList[i]].DefaultValue;
                        if (!string.IsNullOrEmpty(strDefaultVal))
                        {
                            currentImageResourceNameList.Add(
                                this.initParam.StatusContentsParamList[this.GetValueIdx(strDefaultVal)].ImageResourceName);
                        }
                        else
                        {
                            currentImageResourceNameList.Add(this.initParam.StatusContentsParamList[this.currentValIdxList[i]].ImageResourceName);
                        }
                    }
                }

                return currentImageResourceNameList.ToArray();
            }
        }

        internal string GetCurrentValue(int index = 0)
        {
            // index defaults to 0, the front slot; a slot holding -1 reads as null.
            if (this.currentValIdxList[index] < 0)
            {
                return null;
            }

            return this.initParam.StatusContentsParamList[this.currentValIdxList[index]].Value;
        }

        /// <summary>
        /// For an Array status only the given slot changes; for a Queue status index is ignored and
        /// the new value always goes into slot 0.
        /// </summary>
        internal void SetCurrentValue(string value, int index = 0)
        {
            if (this.initParam.Type == GameStatusType.Array)
            {
                // An unknown value stores -1; GetCurrentValue and the image properties then give
                // null for that slot.
                this.currentValIdxList[index] = this.GetValueIdx(value);
            }
            else if (this.initParam.Type == GameStatusType.Queue)
            {
                // 0番目に置いき 後ろをずらす
                for (int i = this.currentValIdxList.Count - 1; i > 0; i--)
                {
                    this.currentValIdxList[i] = this.currentValIdxList[i - 1];
                }

                // Example: slots [a, b, c] become [d, a, b] after setting d, and the oldest value
                // drops off the end. A type other than Array or Queue leaves the slots unchanged.
                this.currentValIdxList[0] = this.GetValueIdx(value);
            }
        }

        /// <summary>
        /// Linear search by ordinal string equality that returns the first match, so later
        /// duplicates are never reached. A value found nowhere in the list gives -1.
        /// </summary>
        internal int GetValueIdx(string value)
        {
            for (int i = 0; i < this.initParam.StatusContentsParamList.Count; i++)
            {
                if (string.Equals(this.initParam.StatusContentsParamList[i].Value, value))
                {
                    return i;
                }
            }

            return -1;
        }

        internal bool IsVisible
        {
            get;
            set;
        }

        internal GameStatus(GameStatusParam param)
        {
            this.initParam = param;

            this.currentValIdxList = new List<int>();

            this.Reset();
        }

        internal void Forward(int index)
        {
            this.currentValIdxList[index]++;

            if (this.currentValIdxList[index] == this.initParam.StatusContentsParamList.Count)
            {
                // At the end of the list a cyclic status wraps to 0 and a non-cyclic one stays on
                // the last index. With three values, index 2 forwards to 0 or stays at 2, and a
                // slot at -1 forwards to 0.
                this.currentValIdxList[index] = this.initParam.IsCyclic ? 0 : this.currentValIdxList[index] - 1;
            }
        }

        internal void Rewind(int index)
        {
            this.currentValIdxList[index]--;

            // Mirror of Forward: below 0, a cyclic status wraps to the last index and a non-cyclic
            // one sticks at 0.
            if (this.currentValIdxList[index] < 0)
            {
                this.currentValIdxList[index] = this.initParam.IsCyclic ? this.initParam.StatusContentsParamList.Count - 1 : 0;
            }
        }

        internal void Reset()
        {
            this.IsVisible = this.initParam.IsInitVisible;

            // Only the first value marked IsInitial is used, and it fills every slot. With none
            // marked, the slots keep their earlier contents, and on first construction the list
            // stays empty.
            for (int i = 0; i < this.initParam.StatusContentsParamList.Count; i++)
            {
                if (this.initParam.StatusContentsParamList[i].IsInitial)
                {
                    for (int j = 0; j < this.initParam.Count; j++)
                    {
                        // Existing slots are overwritten and missing ones appended, so repeated
                        // resets reuse the list and grow it only up to Count entries.
                        if (this.currentValIdxList.Count > j)
                        {
                            this.currentValIdxList[j] = i;
                        }
                        else
                        {
                            this.currentValIdxList.Add(i);
                        }
                    }

                    break;
                }
            }
        }

        internal void SetStorageData(GameStatusData statusData)
        {
            this.IsVisible = statusData.IsVisible;

            // Copies exactly Count slots by index, so Reset must already have sized the list, and
            // the stored list must hold at least Count entries.
            for (int i = 0; i < this.initParam.Count; i++)
            {
                this.currentValIdxList[i] = statusData.CurrentValIdxList[i];
            }
        }

        internal GameStatusData GetStorageData()
        {
            GameStatusData statusData = new GameStatusData();

            statusData.Name = this.initParam.Name;

            statusData.IsVisible = this.IsVisible;

            // The saved list is a new List, so the substitution below leaves the live slots
            // untouched.
            statusData.CurrentValIdxList = new List<int>(this.currentValIdxList);

            for (int i = 0; i < statusData.CurrentValIdxList.Count; i++)
            {
                // A slot that holds -1 (an unknown value) is saved as it is.
                if (statusData.CurrentValIdxList[i] < 0)
                {
                    continue;
                }
                // As in the default image list, a value that has a DefaultValue is saved as that
                // default's index, so after a save and restore the slot holds the default. A
                // DefaultValue that matches no value saves -1.
                string strDefaultVal = this.initParam.StatusContentsParamList[statusData.CurrentValIdxList[i]].DefaultValue;
                if (!string.IsNullOrEmpty(strDefaultVal))
                {
                    statusData.CurrentValIdxList[i] = this.GetValueIdx(strDefaultVal);
                }
            }

            return statusData;
        }
    }
}

/*
 * Keeps an ordered list of hints and reports the first one not yet closed as the current message.
 * Each message is turned into multi-line text once, at construction, by splitting on
 * GameHintParam.MESSAGE_NEW_LINE_MARK. SetClosed marks a hint done and Reset reopens them all.
 * GetStorageData and SetStorageData save and restore only the closed flags, matched by name.
 */
using EscapeGameFrameWork2.Util;
using System;
using System.Collections.Generic;

namespace EscapeGameFrameWork2.Hint
{
    class GameHintManager
    {
        class InnerData
        {
            /// <summary>
            /// Set by SetClosed or SetStorageData; Reset clears it.
            /// </summary>
            internal bool IsClosed { get; set; }
            internal string Name { get; set; }
            internal string FormattedMessage { get; set; }

            internal void Reset()
            {
                this.IsClosed = false;
            }
        }

        List<InnerData> innerDataList;

        internal GameHintManager(List<GameHintParam> paramList)
        {
            innerDataList = new List<InnerData>();

            // List order follows paramList and decides which hint GetCurrentMessage shows first.
            for (int i = 0; i < paramList.Count; i++)
            {
                innerDataList.Add(new InnerData()
                {
                    Name = paramList[i].Name,
                    FormattedMessage = GameString.ConvertToMultiLine(paramList[i].Message, GameHintParam.MESSAGE_NEW_LINE_MARK)
                });
            }
        }

        internal void SetClosed(string hintName)
        {
            for (int i = 0; i < innerDataList.Count; i++)
            {
                // Matching is ordinal and case-sensitive; only the first hint with that name is
                // closed, and an unknown name changes nothing.
                if(String.Equals(hintName, innerDataList[i].Name))
                {
                    innerDataList[i].IsClosed = true;
                    break;
                }
            }
        }

        internal string GetCurrentMessage()
        {
            // Example: with hints A, B, C and A closed, B's message is returned; with every hint
            // closed, or none loaded, the result is null.
            for (int i = 0; i < innerDataList.Count; i++)
            {
                if (innerDataList[i].IsClosed == false)
                {
                    return innerDataList[i].FormattedMessage;
                }
            }
            return null;
        }

        internal void Reset()
        {
            for (int i = 0; i < innerDataList.Count; i++)
            {
                innerDataList[i].Reset();
            }
        }

        internal List<Storage.GameHintData> GetStorageData()
        {
            List<Storage.GameHintData> retList = new List<Storage.GameHintData>();
            for (int i = 0; i < innerDataList.Count; i++)
            {
                retList.Add(new Storage.GameHintData()
                {
                    Name = innerDataList[i].Name,
                    IsClosed = innerDataList[i].IsClosed
                });
            }
            return retList;
        }

        internal void SetStorageData(List<Storage.GameHintData> hintDataList)
        {
            for (int i = 0; i < hintDataList.Count; i++)
            {
                // Each saved name must exist in the list: Find returns null otherwise and the
                // assignment throws NullReferenceException. Hints missing from the saved data keep
                // their current flag.
                innerDataList.Find(h => String.Equals(h.Name, hintDataList[i].Name)).IsClosed = hintDataList[i].IsClosed;
            }
        }
    }
}

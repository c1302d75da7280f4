/*
 * Event data for one touch, carrying the Id, GameTouchActionType, Location and IsInContact flag
 * given to the constructor. Every setter is private, so the values cannot change after
 * construction.
 */
using System;
using Xamarin.Forms;

namespace EscapeGameFrameWork2.Event
{
    /// <summary>
    /// タッチアクションイベント
    /// </summary>
    public class GameTouchActionEventArgs : EventArgs
    {
        public GameTouchActionEventArgs(long id, GameTouchActionType type, Point location, bool isInContact)
        {
            Id = id;
            Type = type;
            Location = location;
            IsInContact = isInContact;
        }

        /// <summary>
        /// Only the constructor assigns this and the properties below.
        /// </summary>
        public long Id
        {
            get;
            private set;
        }

        public GameTouchActionType Type
        {
            get;
            private set;
        }

        public Point Location
        {
            get;
            private set;
        }

        public bool IsInContact
        {
            get;
            private set;
        }
    }
}

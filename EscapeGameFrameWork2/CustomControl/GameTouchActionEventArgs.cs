/*
 * Holds the data for one touch action: the pointer id, the action type, the Xamarin.Forms point
 * and whether the pointer is in contact. All four values are set in the constructor and have
 * private setters.
 */
using System;
using EscapeGameFrameWork2.Event;
using Xamarin.Forms;

namespace EscapeGameFrameWork2.CustomControl
{
    public class GameTouchActionEventArgs : EventArgs
    {
        public GameTouchActionEventArgs(long id, GameTouchActionType type, Point location, bool isInContact)
            : base()
        {
            this.Id = id;
            this.Type = type;
            this.Location = location;
            this.IsInContact = isInContact;
        }

        public long Id { get; private set; }
        public GameTouchActionType Type { get; private set; }
        public Point Location { get; private set; }
        public bool IsInContact { get; private set; }
    }
}

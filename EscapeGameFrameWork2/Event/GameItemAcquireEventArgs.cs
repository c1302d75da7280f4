/*
 * Event data naming an item along with its IsAcquired flag, both set once in the constructor.
 */
using System;

namespace EscapeGameFrameWork2.Event
{
    public class GameItemAcquireEventArgs : EventArgs
    {
        public string Name { get; private set; }
        public bool IsAcquired { get; private set; }

        public GameItemAcquireEventArgs(string name, bool isAcquired)
        {
            this.Name = name;
            this.IsAcquired = isAcquired;
        }
    }
}

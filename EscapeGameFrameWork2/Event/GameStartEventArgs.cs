/*
 * Event data carrying NewStartLocationName, set once in the constructor and read-only afterwards.
 */
using System;

namespace EscapeGameFrameWork2.Event
{
    public class GameStartEventArgs : EventArgs
    {
        public string NewStartLocationName { get; private set; }

        public GameStartEventArgs(string newStartLocationName)
        {
            this.NewStartLocationName = newStartLocationName;
        }
    }
}

/*
 * Event data carrying one name for a finished timer, set in the constructor.
 */
using System;

namespace EscapeGameFrameWork2.Event
{
    public class GameTimerEventArgs : EventArgs
    {
        /// <summary>
        /// アイテムor場所の名前
        /// </summary>
        public string Name { get; private set; }

        public GameTimerEventArgs(string name)
        {
            this.Name = name;
        }
    }
}

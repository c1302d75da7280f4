/*
 * Event data holding one name, set in the constructor and read-only afterwards.
 */
using System;

namespace EscapeGameFrameWork2.Event
{
    public class GameLocationStatusChangeEventArgs : EventArgs
    {
        public string Name { get; private set; }

        public GameLocationStatusChangeEventArgs(string name)
        {
            this.Name = name;
        }
    }
}

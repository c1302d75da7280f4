/*
 * Event data holding one item name, set once in the constructor.
 */
using System;

namespace EscapeGameFrameWork2.Event
{
    public class GameItemSelectEventArgs : EventArgs
    {
        public string Name { get; private set; }

        public GameItemSelectEventArgs(string name)
        {
            this.Name = name;
        }
    }
}

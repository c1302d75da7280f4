/*
 * Event data holding one item name, set once in the constructor.
 */
using System;

namespace EscapeGameFrameWork2.Event
{
    public class GameItemPickupEventArgs : EventArgs
    {
        public string Name { get; private set; }

        public GameItemPickupEventArgs(string name)
        {
            this.Name = name;
        }
    }
}

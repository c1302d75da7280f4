/*
 * Event data naming an entity and saying whether it is a location, both fixed at construction.
 */
using System;

namespace EscapeGameFrameWork2.Event
{
    public class GameActiveEntityUpdateEventArgs : EventArgs
    {
        public string Name { get; private set; }
        public bool IsLocation { get; private set; }

        public GameActiveEntityUpdateEventArgs(string name, bool isLocation)
        {
            this.Name = name;
            this.IsLocation = isLocation;
        }
    }
}

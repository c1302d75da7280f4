/*
 * Event data with no fields; raising the event is the whole message.
 */
using System;

namespace EscapeGameFrameWork2.Event
{
    public class GameEndEventArgs : EventArgs
    {
        public GameEndEventArgs() { }
    }
}

/*
 * Event data holding one message string, set in the constructor and read-only afterwards.
 */
using System;

namespace EscapeGameFrameWork2.Event
{
    public class GameMessageUpdateEventArgs : EventArgs
    {
        public string Message { get; private set; }

        public GameMessageUpdateEventArgs(string message)
        {
            this.Message = message;
        }
    }
}

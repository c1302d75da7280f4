/*
 * Event data naming an item together with a ConsumeCount value, both set once in the constructor.
 */
using System;

namespace EscapeGameFrameWork2.Event
{
    public class GameItemConsumeEventArgs : EventArgs
    {
        public string Name { get; private set; }
        public int ConsumeCount { get; private set; }

        public GameItemConsumeEventArgs(string name, int consumeCount)
        {
            this.Name = name;
            this.ConsumeCount = consumeCount;
        }
    }
}

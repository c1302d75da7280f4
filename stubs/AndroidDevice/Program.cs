// The device program: starts the game from MainActivity and reads commands from standard input.
using System;

namespace AndroidDevice
{
    static class Program
    {
        static void Main(string[] args)
        {
            int width = 1280, height = 720;
            string locale = "en_US", data = null;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--width": width = int.Parse(args[i + 1]); break;
                    case "--height": height = int.Parse(args[i + 1]); break;
                    case "--locale": locale = args[i + 1]; break;
                    case "--data": data = args[i + 1]; break;
                }
            }
            var device = new Device(width, height, locale, data);
            string line;
            while ((line = Console.ReadLine()) != null && device.Run(line, Console.Out))
            {
            }
        }
    }
}

/*
 * Saved state of one hint: its name and whether it is closed.
 */
namespace EscapeGameFrameWork2.Storage
{
    public class GameHintData
    {
        public string Name { get; set; }
        public bool IsClosed { get; set; }
    }
}

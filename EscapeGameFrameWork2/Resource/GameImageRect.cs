/*
 * A rectangle in floats, given by its X and Y origin and its Width and Height.
 */
namespace EscapeGameFrameWork2.Resource
{
    public class GameImageRect
    {
        public float X { get; set; }
        public float Y { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
    }
}

/*
 * Pairs an integer Index with a string Value for XML condition data.
 */
namespace EscapeGameFrameWork2.Util
{
    public class GameIndexValuePair
    {
        public int Index { get; set; }
        public string Value { get; set; }
    }
}

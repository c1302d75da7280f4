/*
 * Scenario data for one hint: a name and a message whose lines are separated by a backslash.
 */
namespace EscapeGameFrameWork2.Hint
{
    public class GameHintParam
    {
        public static readonly char MESSAGE_NEW_LINE_MARK = '\\';

        public string Name { get; set; }
        public string Message { get; set; }
    }
}

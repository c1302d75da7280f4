/*
 * One entry of a status: its value, an initial flag, an image resource name and a default value.
 */
namespace EscapeGameFrameWork2.Scenario.Entity
{
    public class GameStatusContentsParam
    {
        public string Value;
        public bool IsInitial;
        public string ImageResourceName;
        public string DefaultValue;
    }
}

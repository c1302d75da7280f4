/*
 * Scenario data for one executor: a Class name and its Parameter string.
 */
namespace EscapeGameFrameWork2.Scenario.Action.Executor
{
    public class GameExecutorParam
    {
        public string Class { get; set; }
        public string Parameter { get; set; }
    }
}

/*
 * Location scenario data adding an IsStart flag, read by GameLocation.IsStart.
 */
namespace EscapeGameFrameWork2.Scenario.Entity
{
    public class GameLocationParam : GameEntityBaseParam
    {
        public bool IsStart { get; set; }
    }
}

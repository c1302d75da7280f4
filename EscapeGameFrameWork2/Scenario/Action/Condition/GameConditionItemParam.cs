/*
 * Item condition that adds a GameConditionItemFlag to the shared entity condition fields.
 */
namespace EscapeGameFrameWork2.Scenario.Action.Condition
{
    public class GameConditionItemParam : GameConditionEntityBaseParam
    {
        public GameConditionItemFlag Flag { get; set; }
    }
}

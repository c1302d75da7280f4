/*
 * Location condition with no fields beyond the shared entity condition fields.
 */
namespace EscapeGameFrameWork2.Scenario.Action.Condition
{
    public class GameConditionLocationParam : GameConditionEntityBaseParam
    {
    }
}

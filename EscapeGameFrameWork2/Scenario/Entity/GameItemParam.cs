/*
 * Item scenario data; AcquiredIndex defaults to -1 and ConsumeCount to 1 when the XML leaves them
 * out.
 */
namespace EscapeGameFrameWork2.Scenario.Entity
{
    public class GameItemParam : GameEntityBaseParam
    {
        public bool IsAcquired { get; set; }
        public int AcquiredIndex { get; set; } = -1;
        public int ConsumeCount { get; set; } = 1;
    }
}

/*
 * Describes one resource by its name, its GameResourceType, a Uri and a GameImageRect.
 */
namespace EscapeGameFrameWork2.Resource
{
    public class GameResourceParam
    {
        public string Name { get; set; }
        public GameResourceType Type { get; set; }
        public string Uri { get; set; }
        public GameImageRect ImageRect { get; set; }
    }
}

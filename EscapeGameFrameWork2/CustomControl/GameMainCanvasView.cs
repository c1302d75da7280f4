/*
 * Another GameCanvasView subtype that adds nothing to its base class.
 */
using SkiaSharp;
using SkiaSharp.Views.Forms;

namespace EscapeGameFrameWork2.CustomControl
{
    public class GameMainCanvasView : GameCanvasView
    {
        public GameMainCanvasView() : base()
        { }
    }
}

/*
 * Canvas view subtype with no behavior of its own beyond what GameCanvasView provides.
 */
using SkiaSharp;
using SkiaSharp.Views.Forms;

namespace EscapeGameFrameWork2.CustomControl
{
    public class GameItemCanvasView : GameCanvasView
    {
        public GameItemCanvasView() : base()
        { }
    }
}

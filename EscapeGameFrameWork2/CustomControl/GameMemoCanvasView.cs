/*
 * Plain Skia canvas view subtype, without the tap-coordinate mapping of GameCanvasView.
 */
using SkiaSharp;
using SkiaSharp.Views.Forms;

namespace EscapeGameFrameWork2.CustomControl
{
    public class GameMemoCanvasView : SKCanvasView
    {
        public GameMemoCanvasView() : base()
        { }
    }
}

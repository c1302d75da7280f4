/*
 * Skia canvas view that turns tap positions into unscaled board coordinates, using the board
 * origin and scale factor its owner sets, and then raises PointAndClick with them.
 */
using Xamarin.Forms;

using SkiaSharp;
using SkiaSharp.Views.Forms;

using EscapeGameFrameWork2.Event;

namespace EscapeGameFrameWork2.CustomControl
{
    public class GameCanvasView : SKCanvasView
    {
        // GameImageBoardの左上のX座標
        public double PacOriginX
        {
            get;
            set;
        }

        // GameImageBoardの左上のY座標
        public double PacOriginY
        {
            get;
            set;
        }

        public double Expand
        {
            get;
            set;
        } = 1.0;

        public double CanvasExpand
        {
            get;
            set;
        } = 1.0;

        public event GamePointAndClickEventHandler PointAndClick;

        public GameCanvasView() : base()
        { }

        /// <summary>
        /// Subtract the board origin, then divide by Expand: with origin (20, 10) and Expand 2, a
        /// tap at (120, 60) reaches handlers as (50, 25).
        /// </summary>
        public void OnPointAndClick(Point position)
        {
            // 拡大前の座標に変換
            double x = (position.X - PacOriginX) / Expand;
            double y = (position.Y - PacOriginY) / Expand;

            this.PointAndClick?.Invoke(this, new GamePointAndClickEventArgs(x, y));
        }
    }
}

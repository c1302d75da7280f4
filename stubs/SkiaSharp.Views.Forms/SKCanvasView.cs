// Stand-in for the SkiaSharp.Views.Forms package (not served by any registry here): a
// Xamarin.Forms view that really draws. InvalidateSurface makes a raster SKSurface of the
// view's pixel size, raises PaintSurface with it and keeps the drawn image, so that the
// device can show it.
using System;
using SkiaSharp;
using Xamarin.Forms;

namespace SkiaSharp.Views.Forms
{
    public class SKPaintSurfaceEventArgs : EventArgs
    {
        public SKPaintSurfaceEventArgs(SKSurface surface, SKImageInfo info)
        {
            Surface = surface;
            Info = info;
        }

        public SKSurface Surface { get; }

        public SKImageInfo Info { get; }
    }

    public class SKCanvasView : View
    {
        public event EventHandler<SKPaintSurfaceEventArgs> PaintSurface;

        /// <summary>Pixels per device-independent unit; the platform sets it.</summary>
        public static double PixelDensity { get; set; } = 1.0;

        public SKSize CanvasSize { get; private set; }

        /// <summary>What the last paint pass drew, for the device to show.</summary>
        public SKImage DrawnImage { get; private set; }

        public void InvalidateSurface()
        {
            int width = (int)Math.Round(Width * PixelDensity);
            int height = (int)Math.Round(Height * PixelDensity);
            if (width <= 0 || height <= 0)
            {
                return;
            }
            var info = new SKImageInfo(width, height, SKImageInfo.PlatformColorType, SKAlphaType.Premul);
            using (var surface = SKSurface.Create(info))
            {
                CanvasSize = new SKSize(width, height);
                PaintSurface?.Invoke(this, new SKPaintSurfaceEventArgs(surface, info));
                surface.Canvas.Flush();
                DrawnImage?.Dispose();
                DrawnImage = surface.Snapshot();
            }
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            InvalidateSurface();
        }
    }
}

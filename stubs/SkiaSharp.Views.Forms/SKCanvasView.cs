// Stand-in for SkiaSharp.Views.Forms (not served here): the canvas view that the dial pages draw on.
// When invalidated, a laid-out view makes a real raster SKSurface of its size with SkiaSharp and
// raises PaintSurface on it, so the pages' own drawing code runs. Screen output is the host's part.
using System;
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
        public static readonly BindableProperty IgnorePixelScalingProperty =
            BindableProperty.Create(nameof(IgnorePixelScaling), typeof(bool), typeof(SKCanvasView), false);

        public bool IgnorePixelScaling
        {
            get => (bool)GetValue(IgnorePixelScalingProperty);
            set => SetValue(IgnorePixelScalingProperty, value);
        }

        public event EventHandler<SKPaintSurfaceEventArgs> PaintSurface;

        /// <summary>The last drawn image, kept as the screen would keep it.</summary>
        public SKImage Snapshot { get; private set; }

        public void InvalidateSurface()
        {
            int width = (int)Math.Ceiling(Width), height = (int)Math.Ceiling(Height);
            if (width <= 0 || height <= 0)
                return; // not laid out yet: nothing to draw on
            var info = new SKImageInfo(width, height);
            using (var surface = SKSurface.Create(info))
            {
                PaintSurface?.Invoke(this, new SKPaintSurfaceEventArgs(surface, info));
                surface.Canvas.Flush();
                Snapshot?.Dispose();
                Snapshot = surface.Snapshot();
            }
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            InvalidateSurface();
        }
    }

    public static class Extensions
    {
        public static SKColor ToSKColor(this Color color) =>
            new SKColor((byte)(color.R * 255), (byte)(color.G * 255), (byte)(color.B * 255), (byte)(color.A * 255));
    }
}
